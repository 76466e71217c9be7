/*
 * Narrows ScatterLineAction by overriding only how its animation item is built. Every other step
 * is inherited. The item is built from the scatter wins, meaning the win lines with index 0. Each
 * distinct icon position they name is kept when the visible reels show a scatter symbol there.
 * Every kept icon gets a frame line bound to its position.
 */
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
    /// The scatter win on a slot that draws no pay lines: only the scatter icons the scatter wins
    /// (line index 0) name are framed and play, not every scatter on the reels.
    /// </summary>
    public class ScatterNoWinLineAction : ScatterLineAction
    {
        public ScatterNoWinLineAction(IReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer,
                                      ISpinConfig config, string animation, ISoundPlayerWrapper winLinesSound, ISoundPlayerWrapper spinSound, IEnumerable<int> scatterIcons)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winLinesSound, spinSound, scatterIcons)
        {
        }

        protected override AnimationLinesDataItem CreateAnimationItem()
        {
            var item = new AnimationLinesDataItem();
            // Only index-0 entries count, and Distinct frames a position shared by several scatter
            // wins once. Null WinLines yields an empty item.
            var indexes = (WinLines ?? Enumerable.Empty<Line>()).Where(line => line.LineIndex == 0).SelectMany(line => line.IconsIndexes).Distinct();
            foreach (var value in indexes)
            {
                // With 5 reels, index 13 is reel 13 % 5 = 3 and row 13 / 5 = 2.
                int reel = value % ViewReels.Count;
                int row = value / ViewReels.Count;
                // A position named by a scatter win but not showing a scatter symbol is skipped.
                if (ScatterIcons.Contains(ViewReels[reel][row]))
                {
                    item.IconsBatch.Add(new IconIndex(reel, row, ViewReels[reel][row]));
                    // One frame line per kept icon keeps LinesBatch in step with IconsBatch.
                    item.LinesBatch.Add(LineModel.GetSymbolBoundLine(value).Clone());
                }
            }
            return item;
        }
    }
}
