using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Actions.Interval;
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

namespace TelmeRia.Slot.SlotCommon.Slot49
{
    /// <summary>
    /// The action plans of a ways slot: a win has no payline to draw, so each win is shown by the bounds of
    /// its symbols, coloured after the first of them that is not a wild. The wins whose line index is one of
    /// the mini-game indexes (the scatter's 0, say) are no ways: they are left out of the ways animation.
    /// </summary>
    public class NWaysActionPlanBuilder : BaseActionPlanBuilder
    {
        protected readonly IList<int> MiniGameIndexes;

        public NWaysActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, string animationName,
            IList<IReelAnimationActivator> anticipatorActivator, IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator, List<IconDescr> wildIcons, IWildEnumerator wildEnumerator, IList<int> miniGameIndexes)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator)
        {
            MiniGameIndexes = miniGameIndexes;
        }

        public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            var data = CreateAnimationSingleLinesData(winLines, viewReels);
            return new ParallelInterval(
                ActionPlans.Line.StartLineAnimations(Engine, lineRenderer, data, animationName, config.BlinkDuration, config.BlinkIterations,
                    WildIcons, WildEnumerator, viewReels, wildActivator),
                ActionPlans.Sounds.StartLineSound(Engine, data, animationName, config.BlinkDuration, config.BlinkIterations, sounds,
                    WildIcons, WildEnumerator, viewReels, wildActivator));
        }

        /// <summary>
        /// Every way's symbols at once, then each way on its own.
        /// </summary>
        protected virtual AnimationLinesData CreateAnimationSingleLinesData(List<Line> winLines, List<List<int>> viewReels)
        {
            var ways = Ways(winLines).ToList();
            var data = CreateAnimationAllLinesData(ways, viewReels);
            foreach (var way in ways)
            {
                data.Add(CreateSingleLineAnimationItem(way, viewReels));
            }

            return data;
        }

        /// <summary>
        /// One item with the bounds of every symbol the ways win with, each in its own symbol's colour.
        /// </summary>
        protected virtual AnimationLinesData CreateAnimationAllLinesData(List<Line> winLines, List<List<int>> viewReels)
        {
            var item = new AnimationLinesDataItem();
            foreach (var index in Ways(winLines).SelectMany(way => way.IconsIndexes).Distinct())
            {
                item.LinesBatch.Add(new ColoringLine(GetBoundColor(DrawId(viewReels, index)), lineModel.GetSymbolBoundLine(index).Line));
            }

            return new AnimationLinesData { item };
        }

        protected virtual AnimationLinesDataItem CreateSingleLineAnimationItem(Line way, List<List<int>> viewReels)
        {
            var item = new AnimationLinesDataItem();
            var drawIds = way.IconsIndexes.Select(index => DrawId(viewReels, index)).ToList();
            var colourId = drawIds.FirstOrDefault(id => WildIcons.All(wild => wild.IconIndex != id), drawIds.FirstOrDefault());
            var colour = GetBoundColor(colourId);
            foreach (var index in way.IconsIndexes)
            {
                item.IconsBatch.Add(new IconIndex(index % reelCount, index / reelCount, DrawId(viewReels, index), true));
                item.LinesBatch.Add(new ColoringLine(colour, lineModel.GetSymbolBoundLine(index).Line));
            }

            return item;
        }

        /// <summary>
        /// The colour of a symbol's bounds: the first point's of its line data (white without a line model).
        /// </summary>
        protected virtual Color GetBoundColor(int index)
        {
            return lineModel == null ? Color.White : lineModel.GetLineData(index).Points[0].Color;
        }

        private IEnumerable<Line> Ways(IEnumerable<Line> winLines)
        {
            return winLines.Where(line => !MiniGameIndexes.Contains(line.LineIndex));
        }

        /// <summary>
        /// Symbol indexes run row by row: with 5 reels, index 7 is reel 2, row 1.
        /// </summary>
        private int DrawId(List<List<int>> viewReels, int index)
        {
            return viewReels[index % reelCount][index / reelCount];
        }
    }
}
