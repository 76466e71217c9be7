/*
 * Gives Slot137 machines their own regular-spin line action type. Every argument passes unchanged
 * to RegularSpinLineAction, which builds the line animation.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Lines;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot137.Animations.Actions
{
    /// <summary>
    /// Regular-spin win-line action of Slot137 and the machines built on it.
    /// </summary>
    public class Slot137RegularSpinLineAction : RegularSpinLineAction
    {
        /// <summary>
        /// The view reels, win lines and wild, bonus and scatter index lists belong to one engine,
        /// as Slot137RegularSpinAnimationComponent builds one such action per engine index.
        /// </summary>
        public Slot137RegularSpinLineAction(IReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel,
            IReelsLinesObject lineRenderer, ISpinConfig config, string animation, List<int> wildIndexes, List<int> bonusIndexes,
            List<int> scatterIndexes, ISoundPlayerWrapper sound)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, wildIndexes, bonusIndexes, scatterIndexes, sound)
        {
        }
    }
}
