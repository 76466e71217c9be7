using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions.Interval;
using Monosyne;
using ReelsEngine;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Action plan builder of a machine whose bonus is won on its own bonus icons (the slot params'
    /// BonusIconsList): a bonus win line highlights every icon of the line that is one of them, where
    /// the base builder looks for draw id 0. Without bonus params it builds as the base builder.
    /// </summary>
    internal class CustomBonusActionPlanBuilder : BaseActionPlanBuilder
    {
        protected readonly ICustomBonusGraphicsSlotParams _bonusParams;

        public CustomBonusActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, string animationName,
                                            IList<IReelAnimationActivator> anticipatorActivator, IReelAnimationActivator wildActivator,
                                            IReelAnimationActivator featureActivator, List<IconDescr> wildIcons,
                                            IWildEnumerator wildEnumerator, ICustomBonusGraphicsSlotParams bonusParams)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator)
        {
            _bonusParams = bonusParams;
        }

        public override AbstractIntervalAction BuildBonusLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            if (_bonusParams == null)
            {
                return base.BuildBonusLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds);
            }

            var data = new AnimationLinesData();
            var item = new AnimationLinesDataItem();
            foreach (var winLine in winLines.Where(line => line.LineIndex != 0))
            {
                item.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
            }
            data.Add(item);

            // The bonus icons play as a step of their own after the paylines.
            item = new AnimationLinesDataItem();
            foreach (var icon in GetBonusIcons(winLines, viewReels))
            {
                var reelNum = icon % reelCount;
                var lineNum = icon / reelCount;
                item.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(icon).Line));
                item.IconsBatch.Add(new IconIndex(reelNum, lineNum, viewReels[reelNum][lineNum], true));
            }
            data.Add(item);

            return new SequenceInterval(MakeCustomSequenceActions(viewReels, new List<AbstractIntervalAction>(),
                new List<AbstractIntervalAction>(), data, config, sounds, config.BlinkIterations));
        }

        /// <summary>
        /// The icon positions (reel + line * reelCount) of the win lines whose icon is a bonus icon,
        /// each position once.
        /// </summary>
        protected List<int> GetBonusIcons(List<Line> winLines, List<List<int>> viewReels)
        {
            return winLines.SelectMany(line => line.IconsIndexes)
                .Where(p => _bonusParams.BonusIconsList.Contains(viewReels[p % reelCount][p / reelCount]))
                .Distinct()
                .ToList();
        }
    }
}
