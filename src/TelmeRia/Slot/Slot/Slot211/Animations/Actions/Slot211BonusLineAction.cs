/*
 * Bonus-line animation for Slot211 that keeps the Slot142 setup from its constructor but builds a
 * shorter series: start the win sound, blink all lines, then stop the sound.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Slot.Slot142.Animations.Actions;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot211.Animations.Actions
{
    internal class Slot211BonusLineAction : Slot142BonusLineAction
    {
        public Slot211BonusLineAction(
            ReelEngine engine,
            List<List<int>> viewReels,
            IEnumerable<Line> winLines,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            TelmeRia.Core.BaseGame.Config.ISpinConfig config,
            string animation,
            ISoundPlayerWrapper winSound,
            List<int> bonusIcons)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winSound, bonusIcons) { }

        /// <summary>
        /// The steps run one after another, so the sound stops only once the blink action has
        /// finished.
        /// </summary>
        protected override AbstractIntervalAction Build()
        {
            return new SeriesAction(new List<AbstractIntervalAction>
            {
                new PlaySoundAction(WinSound),
                AllLinesBlinkAction(),
                new StopSoundAction(WinSound)
            });
        }
    }
}
