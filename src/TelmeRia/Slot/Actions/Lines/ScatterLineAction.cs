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
using TelmeRia.Slot.Actions.Sounds;

namespace TelmeRia.Slot.Actions.Lines
{
    /// <summary>
    /// Shows the scatter win: the spin sound stops, then the scatter icons on the reels are framed
    /// and play the animation while the frames blink with the win sound (see SingleLineSoundBlinkAction).
    /// </summary>
    public class ScatterLineAction : BaseAction
    {
        protected readonly IReelEngine Engine;
        protected readonly List<List<int>> ViewReels;
        protected IEnumerable<Line> WinLines;
        protected readonly ILineModel LineModel;
        protected readonly IReelsLinesObject LineRenderer;
        protected readonly ISpinConfig Config;
        protected readonly string Animation;
        protected readonly ISoundPlayerWrapper WinSound;
        protected readonly ISoundPlayerWrapper SpinSound;
        protected readonly List<int> ScatterIcons;

        public ScatterLineAction(IReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer,
                                 ISpinConfig config, string animation, ISoundPlayerWrapper winLinesSound, ISoundPlayerWrapper spinSound, IEnumerable<int> scatterIcons)
        {
            Engine = engine;
            ViewReels = viewReels;
            WinLines = winLines;
            LineModel = lineModel;
            LineRenderer = lineRenderer;
            Config = config;
            Animation = animation;
            WinSound = winLinesSound;
            SpinSound = spinSound;
            ScatterIcons = scatterIcons?.ToList() ?? new List<int>();
        }

        protected override AbstractIntervalAction Build()
        {
            return new SeriesAction(new StopSoundAction(SpinSound),
                                    new SingleLineSoundBlinkAction(Engine, WinLines, CreateAnimationItem(), new List<int>(), WinSound, LineModel, LineRenderer, Config, Animation));
        }

        /// <summary>
        /// The scatter icons on the reels, each framed by its symbol bound line.
        /// </summary>
        protected virtual AnimationLinesDataItem CreateAnimationItem()
        {
            AnimationLinesDataItem item = new AnimationLinesDataItem();
            for (int reel = 0; reel < ViewReels.Count; reel++)
            {
                for (int row = 0; row < ViewReels[reel].Count; row++)
                {
                    if (ScatterIcons.Contains(ViewReels[reel][row]))
                    {
                        item.IconsBatch.Add(new IconIndex(reel, row, ViewReels[reel][row]));
                        item.LinesBatch.Add(LineModel.GetSymbolBoundLine(row * ViewReels.Count + reel).Clone());
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// The scatter win: the win with LineIndex 0 whose first position shows a scatter icon.
        /// Positions count row by row, so position p is reel p % reelCount, row p / reelCount.
        /// </summary>
        protected Line GetScatterLine(int reelCount)
        {
            return WinLines.FirstOrDefault(line =>
            {
                return line.LineIndex == 0 && line.IconsIndexes?.Count > 0
                    && ScatterIcons.Contains(ViewReels[line.IconsIndexes[0] % reelCount][line.IconsIndexes[0] / reelCount]);
            });
        }

        /// <summary>
        /// The icon at a position counted row by row, e.g. with 5 reels position 7 is reel 2, row 1.
        /// </summary>
        protected IconIndex GetIconInfo(int icon)
        {
            var reelCount = Engine.ReelConfig.ReelCount;
            var reel = icon % reelCount;
            var row = icon / reelCount;
            return new IconIndex(reel, row, ViewReels[reel][row], true);
        }
    }
}
