/*
 * Frames the bonus icons that sit on any win line and hands them to a single sound blink. Build
 * gathers the distinct icon positions named by all win lines and decodes each into a reel and a
 * row. It keeps only the positions whose symbol on the visible reels is a bonus icon, pairing each
 * kept icon with a frame line bound to that position. The result is one SingleLineSoundBlinkAction
 * over the whole set, so the bonus win shows as one blink rather than line by line.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;

namespace TelmeRia.Slot.Actions.Lines
{
    /// <summary>
    /// Shows the bonus win: the bonus icons of the win lines are framed and play the animation while
    /// the frames blink with the win sound (see SingleLineSoundBlinkAction).
    /// </summary>
    public class BonusLineAction : BaseAction
    {
        protected readonly IReelEngine Engine;
        protected readonly List<List<int>> ViewReels;
        protected IEnumerable<Line> WinLines;
        protected readonly ILineModel LineModel;
        protected readonly IReelsLinesObject LineRenderer;
        protected readonly ISpinConfig Config;
        protected readonly string Animation;
        protected readonly ISoundPlayerWrapper WinSound;
        /// <summary>
        /// Bonus symbol ids, matched against ViewReels values. The constructor turns null into an
        /// empty list, so Contains in Build is always safe.
        /// </summary>
        protected readonly List<int> _bonusIcons;

        public BonusLineAction(IReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer,
                               ISpinConfig config, string animation, ISoundPlayerWrapper winSound, List<int> bonusIcons)
        {
            Engine = engine;
            ViewReels = viewReels;
            WinLines = winLines;
            LineModel = lineModel;
            LineRenderer = lineRenderer;
            Config = config;
            Animation = animation;
            WinSound = winSound;
            // With an empty list no position passes the bonus test, and Build hands on an empty
            // item.
            _bonusIcons = bonusIcons ?? new List<int>();
        }

        protected override AbstractIntervalAction Build()
        {
            AnimationLinesDataItem item = new AnimationLinesDataItem();
            int reelCount = ViewReels.Count;
            // Distinct frames an icon shared by several win lines only once. Null WinLines is read
            // as no lines.
            foreach (int value in (WinLines ?? Enumerable.Empty<Line>()).SelectMany(line => line.IconsIndexes).Distinct())
            {
                // Icon indexes run across the reels first. With 5 reels, index 12 gives reel 12 %
                // 5 = 2 and row 12 / 5 = 2.
                int reel = value % reelCount;
                int row = value / reelCount;
                if (_bonusIcons.Contains(ViewReels[reel][row]))
                {
                    item.IconsBatch.Add(new IconIndex(reel, row, ViewReels[reel][row]));
                    // One frame line is added per kept icon, so IconsBatch and LinesBatch stay the
                    // same length and in the same order.
                    item.LinesBatch.Add(LineModel.GetSymbolBoundLine(value).Clone());
                }
            }
            // An empty wild list is passed. The base blink animates only the icons in the item, so
            // the action still runs, and plays the sound, when no bonus icon was found.
            return new SingleLineSoundBlinkAction(Engine, WinLines, item, new List<int>(), WinSound, LineModel, LineRenderer, Config, Animation);
        }
    }
}
