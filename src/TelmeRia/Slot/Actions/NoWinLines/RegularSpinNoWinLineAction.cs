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
    /// The wins of a regular spin on a slot that draws no pay lines: each win is shown in turn as
    /// RegularSpinLineAction shows a line, its icons framed by their symbol bound lines.
    /// </summary>
    public class RegularSpinNoWinLineAction : RegularSpinLineAction
    {
        public RegularSpinNoWinLineAction(IReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer,
                                          ISpinConfig config, string animation, List<int> wildIndexes, List<int> bonusIndexes, List<int> scatterIndexes, ISoundPlayerWrapper sound)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, wildIndexes, bonusIndexes, scatterIndexes, sound)
        {
        }

        protected override AnimationLinesDataItem GetAnimationItem(Line line)
        {
            var item = new AnimationLinesDataItem();
            foreach (var value in line.IconsIndexes)
            {
                int reel = value % ViewReels.Count;
                int row = value / ViewReels.Count;
                item.IconsBatch.Add(new IconIndex(reel, row, GetDrawId(reel, row)));
                item.LinesBatch.Add(LineModel.GetSymbolBoundLine(value).Clone());
            }
            return item;
        }
    }
}
