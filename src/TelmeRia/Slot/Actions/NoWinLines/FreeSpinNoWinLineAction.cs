using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Sounds;

namespace TelmeRia.Slot.Actions.NoWinLines
{
    /// <summary>
    /// The wins of a free spin on a slot that draws no pay lines: every win icon is framed by its
    /// symbol bound line and the frames blink with the win sound while the icons play. No wins, no
    /// action.
    /// </summary>
    public class FreeSpinNoWinLineAction : FreeSpinLineAction
    {
        protected readonly List<List<int>> ViewReels;

        public FreeSpinNoWinLineAction(IReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer,
                                       ISpinConfig config, ISoundPlayerWrapper winSound)
            : base(engine, winLines, lineModel, lineRenderer, config, winSound)
        {
            ViewReels = viewReels;
        }

        protected override AbstractIntervalAction Build()
        {
            var item = new AnimationLinesDataItem();
            foreach (var value in (WinLines ?? Enumerable.Empty<Line>()).SelectMany(line => line.IconsIndexes).Distinct())
            {
                int reel = value % ViewReels.Count;
                int row = value / ViewReels.Count;
                item.IconsBatch.Add(new IconIndex(reel, row, ViewReels[reel][row]));
                item.LinesBatch.Add(LineModel.GetSymbolBoundLine(value).Clone());
            }
            if (item.IconsBatch.Count == 0)
            {
                return new EmptyIntervalAction(0);
            }
            return new SingleLineSoundBlinkAction(Engine, WinLines, item, new List<int>(), WinSound, LineModel, LineRenderer, Config, null);
        }
    }
}
