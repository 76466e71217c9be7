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
    /// Scatter win-line action of Slot137 and the machines built on it; it plays the scatter lines
    /// as the common scatter line action does.
    /// </summary>
    public class Slot137ScatterLineAction : ScatterLineAction
    {
        public Slot137ScatterLineAction(IReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel,
            IReelsLinesObject lineRenderer, ISpinConfig config, string animation, ISoundPlayerWrapper winLinesSound,
            ISoundPlayerWrapper spinSound, IEnumerable<int> scatterIcons)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winLinesSound, spinSound, scatterIcons)
        {
        }
    }
}
