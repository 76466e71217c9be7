using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Actions.Lines
{
    /// <summary>
    /// The regular-spin win lines of a machine whose scatters pay: the scatter win (line 0) also frames
    /// each of its icons with the symbol's bound line, as the base action plan frames scatter icons.
    /// </summary>
    public class RegularSpinLineActionWithScatterPay : RegularSpinLineAction
    {
        public RegularSpinLineActionWithScatterPay(IReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel,
                                                   IReelsLinesObject lineRenderer, ISpinConfig config, string animation, List<int> wildIndexes,
                                                   List<int> bonusIndexes, List<int> scatterIndexes, ISoundPlayerWrapper sound)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, wildIndexes, bonusIndexes, scatterIndexes, sound)
        {
        }

        protected override AnimationLinesDataItem GetAnimationItem(Line line)
        {
            AnimationLinesDataItem item = base.GetAnimationItem(line);
            if (line.LineIndex == 0)
            {
                foreach (int icon in line.IconsIndexes)
                {
                    item.LinesBatch.Add(LineModel.GetSymbolBoundLine(icon));
                }
            }
            return item;
        }
    }
}
