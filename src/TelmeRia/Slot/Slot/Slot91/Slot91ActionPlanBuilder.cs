/*
 * Builds the animation sequences that show winning lines for one reel layout, adjusting the base
 * builder's output. Icons are addressed by a flat index where the reel is index % reelCount and
 * the row is index / reelCount, and a line with LineIndex n maps to model line n - 1, while
 * LineIndex 0 marks a group of icons with no drawn line. Regular and bonus animations first pass
 * through CreateNewWinLines, which folds zero-win lines into one LineIndex 0 entry. Each sequence
 * is wrapped by the extra-wild component: a voice action and the extra-wild animation in front and
 * a pause at the end, with the regular and auto-spin sequences skipping this wrap while IsBonus is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.LinesRenderer;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Graphics;
using Monosyne.Graphics.Primitives;
using Monosyne.Polyline;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot91
{
    internal class Slot91ActionPlanBuilder : BaseActionPlanBuilder
    {
        /// <summary>
        /// Supplies the actions put before and after each built sequence, and the IsBonus flag that
        /// gates them.
        /// </summary>
        private readonly Slot91ExtraWildComponent _extraWildComponent;

        public Slot91ActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer,
            string animationName, IList<IReelAnimationActivator> anticipatorActivator,
            IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<IconDescr> wildIcons,
            IWildEnumerator wildEnumerator, Slot91ExtraWildComponent extraWildComponent) : base(engine, lineModel,
            lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons,
            wildEnumerator)
        {
            _extraWildComponent = extraWildComponent;
        }

        /// <summary>
        /// Builds one animation item for a win line: each icon on it gets a bound line colored like
        /// the model line, and those bounds are cut out of the line's points one after another, so
        /// the final white polyline holds only the parts between icons.
        /// </summary>
        protected override AnimationLinesDataItem MakeExcludedLineDataItem(
            Line winLine, List<List<int>> viewReels, int wildIconIndex = -1)
        {
            var typeHomogeneousBatch = new AnimationLinesDataItem();

            var lineIndex = winLine.LineIndex - 1;
            var pointsData = lineModel.GetLineData(lineIndex);
            var coloring = lineModel.GetLine(lineIndex).Line.Vertices[0].Color;
            var lineWidth = lineModel.GetLine(lineIndex).Line.Width;
            foreach (var iconIndex in winLine.IconsIndexes)
            {
                var reelIndex = iconIndex % reelCount;
                // If reelCount were 5, flat index 12 would give reel 2, row 2.
                var iconIndexLocal = iconIndex / reelCount;
                
                var drawableId = GetDrawableId(viewReels[reelIndex][iconIndexLocal]);
                
                var valueList = viewReels[reelIndex];
                var iconsCount = valueList.Count;
                // The icon is marked hidden only when it is the given wild and the wild's size
                // equals the number of icons on its reel.
                var needHideReel = drawableId == wildIconIndex && WildEnumerator.WildSize == iconsCount;
                
                typeHomogeneousBatch.IconsBatch.Add(
                    new IconIndex(reelIndex, iconIndexLocal, drawableId, !needHideReel));

                var boundParams = GetBoundParams(needHideReel, reelIndex, iconIndex, drawableId);
                // The color is set before Clone, so the stored copy carries it.
                boundParams.Item1.Color = coloring;

                // pointsData is reassigned on each pass, so every icon's exclusion builds on the
                // earlier ones.
                pointsData = lineExcluder.Exclude(pointsData, boundParams.Item2);

                typeHomogeneousBatch.LinesBatch.Add(boundParams.Item1.Clone());
            }

            typeHomogeneousBatch.LinesBatch.Add(new ColoringLine(Color.White,
                new Polyline(pointsData.Points, lineWidth)));
            return typeHomogeneousBatch;
        }

        /// <summary>
        /// Produces two items in order, first all drawn lines, used by the wild animations, then
        /// yellow bounds and icons for the first LineIndex 0 entry, and plays them through the
        /// custom sequence, which is always wrapped by the extra-wild actions.
        /// </summary>
        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines,
            List<List<int>> viewReels,
            ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            var data = new AnimationLinesData();
            var dataItem = new AnimationLinesDataItem();

            foreach (var winLine in winLines)
            {
                if (winLine.LineIndex != 0)
                {
                    dataItem.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
                }
            }

            data.Add(dataItem);

            // Only the first LineIndex 0 entry is used; later ones are skipped by the break.
            List<int> scatterWinIconIndexes = null;
            for (var i = 0; i < winLines.Count; i++)
            {
                if (winLines[i].LineIndex == 0)
                {
                    scatterWinIconIndexes = winLines[i].IconsIndexes;
                    break;
                }
            }

            var startWilds = new List<AbstractIntervalAction>();
            var stopWilds = new List<AbstractIntervalAction>();
            // Runs against the first item before dataItem is replaced below, so the wild
            // animations see only the drawn lines.
            BuildWildAnimations(viewReels, winLines, data, startWilds, stopWilds, dataItem);

            dataItem = new AnimationLinesDataItem();
            if (scatterWinIconIndexes != null)
            {
                foreach (var scatterIconIndex in scatterWinIconIndexes)
                {
                    dataItem.LinesBatch.Add(new ColoringLine(Color.Yellow,
                        lineModel.GetSymbolBoundLine(scatterIconIndex).Line));

                    var reelIndex = scatterIconIndex % reelCount;
                    var iconIndexLocal = scatterIconIndex / reelCount;
                    
                    var drawableId = GetDrawableId(viewReels[reelIndex][iconIndexLocal]);
                    dataItem.IconsBatch.Add(new IconIndex(reelIndex, iconIndexLocal, drawableId, true));
                }
            }

            // Added even when no LineIndex 0 entry exists, leaving an empty second item.
            data.Add(dataItem);

            return new SequenceInterval(MakeCustomSequenceActions(viewReels, startWilds, stopWilds, data, config,
                sounds, config.BlinkIterations));
        }

        public override AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines,
            List<List<int>> viewReels,
            ISpinConfig config, IReelSoundModel sounds)
        {
            // A false check skips all line animation and waits config.NoWinDelay instead.
            if (!CheckWinLinesEnabled(winLines, viewReels))
            {
                return ActionPlans.Delay(config.NoWinDelay);
            }

            var data = new AnimationLinesData();
            var dataItem = new AnimationLinesDataItem();

            foreach (var winLine in winLines)
            {
                if (winLine.LineIndex != 0)
                {
                    dataItem.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
                }
            }

            data.Add(dataItem);

            var startWilds = new List<AbstractIntervalAction>();
            var stopWilds = new List<AbstractIntervalAction>();
            BuildWildAnimations(viewReels, winLines, data, startWilds, stopWilds, dataItem);

            return new SequenceInterval(MakeSequenceActions(viewReels, startWilds, stopWilds, data, config, sounds,
                config.BlinkIterations));
        }

        public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines,
            List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            // The base builder sees the merged list, so zero-win lines arrive as a single
            // LineIndex 0 entry.
            return base.BuildRegularLineAnimation(CreateNewWinLines(winLines, viewReels), viewReels, config, sounds);
        }

        public override AbstractIntervalAction BuildBonusLineAnimation(List<Line> winLines, List<List<int>> viewReels,
            ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            // Highlights every icon whose raw reel value is 0 on any line, including the merged
            // zero-win entry, and builds no wild animations because empty start and stop lists are
            // passed.
            winLines = CreateNewWinLines(winLines, viewReels);
            var data = new AnimationLinesData();
            var dataItem = new AnimationLinesDataItem();

            var nonEmptyWinLines = new List<int>();
            foreach (var winLine in winLines)
            {
                // Filters on the raw value, not on GetDrawableId; since only value 0 passes, the
                // drawable id taken below is always 0.
                var firstIconIndexes = winLine.IconsIndexes.Where(p => viewReels[p % reelCount][p / reelCount] == 0)
                    .ToList();
                if (firstIconIndexes.Count > 0)
                {
                    nonEmptyWinLines.AddRange(firstIconIndexes);
                }

                if (winLine.LineIndex != 0)
                {
                    dataItem.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
                }
            }

            data.Add(dataItem);

            dataItem = new AnimationLinesDataItem();
            foreach (var index in nonEmptyWinLines)
            {
                dataItem.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(index).Line));
                var reelIndex = index % reelCount;
                var iconIndexLocal = index / reelCount;
                var drawableId = viewReels[reelIndex][iconIndexLocal];
                dataItem.IconsBatch.Add(new IconIndex(reelIndex, iconIndexLocal, drawableId, true));
            }

            data.Add(dataItem);

            return new SequenceInterval(MakeCustomSequenceActions(viewReels, new List<AbstractIntervalAction>(),
                new List<AbstractIntervalAction>(), data, config, sounds, config.BlinkIterations));
        }

        private List<Line> CreateNewWinLines(List<Line> winLines, List<List<int>> viewReels)
        {
            var newWinLines = new List<Line>();
            var nonWinLines = new Line
            {
                WinAmount = 0, LineIndex = 0, IconsIndexes = new List<int>()
            };
            foreach (var winLine in winLines)
            {
                if (winLine.WinAmount == 0)
                {
                    foreach (var t in winLine.IconsIndexes)
                    {
                        if (!nonWinLines.IconsIndexes.Contains(t))
                        {
                            nonWinLines.IconsIndexes.Add(t);
                        }
                    }

                    continue;
                }

                newWinLines.Add(winLine);
            }

            // Added only when non-empty, so this method never returns an empty LineIndex 0 entry.
            if (nonWinLines.IconsIndexes.Count > 0)
            {
                newWinLines.Add(nonWinLines);
            }

            return newWinLines;
        }

        protected override List<AbstractIntervalAction> MakeSequenceActions(List<List<int>> viewReels,
            List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds, AnimationLinesData data,
            ISpinConfig config, IReelSoundModel sounds, int blinkIterations)
        {
            var actions = base.MakeSequenceActions(viewReels, startWilds, stopWilds, data, config, sounds, blinkIterations);

            // Both inserts go to index 0, so the final order is voice, extra-wild animation, base
            // actions, pause.
            if (!_extraWildComponent.IsBonus)
            {
                actions.Insert(0, _extraWildComponent.GetExtraWildAnimation());
                actions.Insert(0, _extraWildComponent.GetRandomVoiceAction());
                actions.Add(_extraWildComponent.GetPauseAction());
            }

            return actions;
        }

        protected override List<AbstractIntervalAction>
            MakeCustomSequenceActions(List<List<int>> viewReels, List<AbstractIntervalAction> startWilds,
                List<AbstractIntervalAction> stopWilds, AnimationLinesData data, ISpinConfig config,
                IReelSoundModel sounds, int blinkIterations)
        {
            var actions =
                base.MakeCustomSequenceActions(viewReels, startWilds, stopWilds, data, config, sounds,
                    blinkIterations);
            
            // Wrapped unconditionally, unlike the other two sequence builders, which skip the wrap
            // when IsBonus is set.
            actions.Insert(0, _extraWildComponent.GetExtraWildAnimation());
            actions.Insert(0, _extraWildComponent.GetRandomVoiceAction());
            actions.Add(_extraWildComponent.GetPauseAction());
            return actions;
        }

        protected override List<AbstractIntervalAction> MakeRegularLineSequenceActions(List<List<int>> viewReels,
            List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds, AnimationLinesData data,
            ISpinConfig config, IReelSoundModel sounds, int blinkIterations)
        {
            var actions = base.MakeRegularLineSequenceActions(viewReels, startWilds, stopWilds, data, config, sounds, blinkIterations);

            if (!_extraWildComponent.IsBonus)
            {
                actions.Insert(0, _extraWildComponent.GetExtraWildAnimation());
                actions.Insert(0, _extraWildComponent.GetRandomVoiceAction());
                actions.Add(_extraWildComponent.GetPauseAction());
            }

            return actions;
        }

        /// <summary>
        /// Any value 2 on reel index 4 enables line animation regardless of the base check; this
        /// needs at least five reels.
        /// </summary>
        protected override bool CheckWinLinesEnabled(List<Line> winLines, List<List<int>> viewReels)
        {
            if (viewReels[4].Contains(2))
            {
                return true;
            }

            return base.CheckWinLinesEnabled(winLines, viewReels);
        }

        /// <summary>
        /// Ids below 13 are returned unchanged and the rest shift by 4, so 12 stays 12 and 13
        /// becomes 17.
        /// </summary>
        private int GetDrawableId(int id)
        {
            if (id < 13)
            {
                return id;
            }

            return id + 4;
        }
    }
}
