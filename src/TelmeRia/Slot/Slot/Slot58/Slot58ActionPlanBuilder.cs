/*
 * Builds the Slot58 wild animation plan. It scans every visible reel for runs of each wild icon
 * and, for the first cell of each run, queues a start, a cycle start and their two delays into one
 * parallel group. It queues the matching cycle stops into a second parallel group that plays after
 * the first. Construction is delegated to BaseActionPlanBuilder, and the scan uses the base's
 * WildIcons, WildEnumerator and wildActivator. The scan can also write wild indexes into the
 * viewReels it is given, so the caller's reels change.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using ContentSystem.Resources;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.AtlasController;
using Monosyne.Components;
using Monosyne.Content;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.ContentResources;
using Monosyne.Tools;
using MinigameEngine.Core.Messaging;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using ReelsEngine.V2ToV3Migration.Actions.Builders;

namespace TelmeRia.Slot.Slot.Slot58
{
    internal class Slot58ActionPlanBuilder : BaseActionPlanBuilder
    {
        public Slot58ActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer,
            string animationName, IList<IReelAnimationActivator> anticipatorActivator, IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator, List<IconDescr> wildIcons, IWildEnumerator wildEnumerator) : base(engine, lineModel, lineRenderer, animationName,
            anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator)
        {
        }

        /// <summary>
        /// viewReels is indexed as [reel][row]. The scan goes reel by reel, then wild icon by wild
        /// icon, then row by row. An empty reel list gives a sequence of two empty parallel groups.
        /// </summary>
        public AbstractIntervalAction BuildWildAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            var animationLinesData = new AnimationLinesData();
            var animationLinesDataItem = new AnimationLinesDataItem();
            foreach (var winLine in winLines)
            {
                // Line index 0 is skipped, and every other index is shifted down by one before the
                // line model is asked for it.
                if (winLine.LineIndex != 0)
                {
                    animationLinesDataItem.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
                }
            }

            animationLinesData.Add(animationLinesDataItem);

            var groupScatterActions = new List<AbstractIntervalAction>();
            var groupScatterFinishedActions = new List<AbstractIntervalAction>();
            var reelNums = new List<int>();
            for (var reelIndex = 0; reelIndex < viewReels.Count; reelIndex++)
            {
                foreach (var wildIcon in WildIcons)
                {
                    for (var i = 0; i < viewReels[reelIndex].Count; i++)
                    {
                        // These values are copied inside the loop because the lambdas below
                        // capture them. The shared for-loop variable i would otherwise be read
                        // after it had moved on.
                        var closureLineIndex = i;
                        var closureWild = wildIcon.IconIndex;
                        // Despite its name, this is the previous row in the same reel. At row 0 it
                        // stays 0, so lastReelIcon becomes -1 and a wild in the top row always
                        // starts a run.
                        var lastReel = closureLineIndex > 0 ? closureLineIndex - 1 : closureLineIndex;
                        var currentReelIcon = viewReels[reelIndex][closureLineIndex];
                        var lastReelIcon = closureLineIndex != lastReel ? viewReels[reelIndex][lastReel] : -1;
                        var lenght = viewReels[reelIndex].Count;
                        // Counts the consecutive cells equal to this wild from row i downward. For
                        // example, a reel [5,13,13,13] at i=1 with wild 13 gives GetRange(1,3) =
                        // [13,13,13], so takeSize is 3.
                        var takeSize = viewReels[reelIndex].GetRange(closureLineIndex, lenght - closureLineIndex).TakeWhile(item => item == closureWild).ToList().Count;

                        // Only a cell that holds this wild, where the cell above does not, starts
                        // animations, so a run of stacked wilds animates once. Nothing is queued
                        // without a wild activator.
                        if (closureLineIndex != -1 && currentReelIcon != lastReelIcon && currentReelIcon == wildIcon.IconIndex && wildActivator != null)
                        {
                            var closureReel = reelIndex;
                            var wildPosition = WildEnumerator.GetIconPosition(i, takeSize);
                            var wildIndex = WildEnumerator.GetIconIndex(wildIcon.IconIndex, reelIndex, viewReels);

                            // When the enumerator's wild size equals the reel height and the icon
                            // is not long, the whole reel is overwritten with the wild index.
                            // Every later row then equals the row above it, so this reel starts no
                            // further runs for this icon.
                            if (WildEnumerator.WildSize == lenght && !wildIcon.IsLong)
                            {
                                for (var j = 0; j < viewReels[closureReel].Count; j++)
                                {
                                    viewReels[reelIndex][j] = wildIcon.IconIndex;
                                }
                            }

                            reelNums.Add(reelIndex);
                            // The first start passes the row index as the animation number. The
                            // second start runs the cycle animation.
                            groupScatterActions.Add(new FuncIntervalAction(() => { wildActivator.Start(closureReel, wildPosition, wildIndex, closureLineIndex); }, true));
                            groupScatterActions.Add(new FuncIntervalAction(() => { wildActivator.Start(closureReel, wildPosition, wildIndex, WildActivator.CycleAnimation); }, true));
                            // The two delays sit in the same parallel group as the starts, so the
                            // group lasts as long as the longest animation duration.
                            groupScatterActions.Add(ActionPlans.Delay(wildActivator.AnimationDuration(closureReel, wildPosition, wildIndex, closureLineIndex)));
                            groupScatterActions.Add(ActionPlans.Delay(wildActivator.AnimationDuration(closureReel, wildPosition, wildIndex, WildActivator.CycleAnimation)));
                            // The stops run only after the whole first group has finished, which
                            // ends every cycle animation together.
                            groupScatterFinishedActions.Add(new FuncIntervalAction(() => { wildActivator.Stop(closureReel, wildPosition, wildIndex, WildActivator.CycleAnimation); }, true));
                        }
                    }
                }
            }

            return new SequenceInterval(new List<AbstractIntervalAction>
            {
                new ParallelInterval(groupScatterActions),
                new ParallelInterval(groupScatterFinishedActions)
            });
        }
    }
}
