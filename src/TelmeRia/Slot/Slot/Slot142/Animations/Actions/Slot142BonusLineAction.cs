using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Lines;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot142.Animations.Actions
{
    /// <summary>
    /// The bonus win of one engine, as BonusLineAction's; a machine's own bonus line can instead
    /// blink the frames of all the bonus icons together.
    /// </summary>
    internal class Slot142BonusLineAction : BonusLineAction
    {
        public Slot142BonusLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel,
            IReelsLinesObject lineRenderer, ISpinConfig config, string animation, ISoundPlayerWrapper winSound, List<int> bonusIcons)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winSound, bonusIcons)
        {
        }

        /// <summary>
        /// The symbol frames of the bonus icons in the win lines blink together once.
        /// </summary>
        protected virtual AbstractIntervalAction AllLinesBlinkAction()
        {
            int reelCount = ViewReels.Count;
            var frames = (WinLines ?? Enumerable.Empty<Line>()).SelectMany(line => line.IconsIndexes).Distinct()
                .Where(value => _bonusIcons.Contains(ViewReels[value % reelCount][value / reelCount]))
                .Select(value => LineModel.GetSymbolBoundLine(value).Clone());
            return new AllLinesBlinkAction(Engine, frames, LineRenderer, Config);
        }
    }
}
