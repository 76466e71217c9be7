/*
 * Builds the bonus win-line animation for this slot. It passes the reels, win lines, line
 * rendering, spin config, win sound and bonus icon indices to a line action, and that action
 * returns an instant no-op when the response has no win lines.
 */
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot156
{
    internal class Slot156BonusAnimationComponent : BonusAnimationComponent
    {
        protected override AbstractIntervalAction CreateBonusAnimation(SpinResponse response)
        {
            // The bonus icon list is reduced to icon indices only, and the "repeated" animation
            // name is handed to the line action.
            return new Slot156BonusLineAction(
                MachineEnvironment.ReelEngine,
                response.ViewReels,
                response.WinLines,
                MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject,
                GetRegularSpinConfig(),
                "repeated",
                GetRegularSoundModel().GetWinSound(),
                MachineEnvironment.SlotParams.BonusIcons.Select(icon => icon.IconIndex).ToList());
        }
    }

    internal class Slot156BonusLineAction : BonusLineAction
    {
        public Slot156BonusLineAction(ReelEngine engine, System.Collections.Generic.List<System.Collections.Generic.List<int>> viewReels, System.Collections.Generic.IEnumerable<Line> winLines, TelmeRia.Core.Lines.ILineModel lineModel, TelmeRia.Core.ReelsSceneObjects.IReelsLinesObject lineRenderer, TelmeRia.Core.BaseGame.Config.ISpinConfig config, string animation, ISoundPlayerWrapper winSound, System.Collections.Generic.List<int> bonusIcons)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winSound, bonusIcons)
        {
        }
        /// <summary>
        /// The check runs before base.Build, so the base line-building logic only ever sees a
        /// non-empty set of win lines.
        /// </summary>
        protected override AbstractIntervalAction Build()
        {
            if (!WinLines.Any())
            {
                // A zero-duration empty action lets the animation sequence go on at once instead
                // of waiting on a line animation.
                return new EmptyIntervalAction(0);
            }
            return base.Build();
        }
    }
}
