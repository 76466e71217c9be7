/*
 * Builds the timed action plans that play winning lines together with expanding-wild animations.
 * The three Make*SequenceActions overrides each assemble an ordered list of steps (starting wilds,
 * line animation, sounds, stopping wilds), and all of them get the line part from
 * StartLineAnimations. StartLineAnimations walks the AnimationLinesData batches in order. Batch 0
 * starts the wilds listed for it. Each later batch stops wild icons that dropped out of the batch
 * before it, starts the wild icons of its own, then draws, blinks and clears its lines. Wild cells
 * are located on viewReels, which holds the visible drawable indexes per reel, indexed by line.
 */
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.Events;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Common;
using Monosyne.Components;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.EnvironmentComponents
{
    class ExpandingWildActionPlanBuilder : BaseActionPlanBuilder
    {
        public ExpandingWildActionPlanBuilder(ReelEngine engine, ILineModel lineModel,
            IReelsLinesObject lineRenderer, string animationName,
            IList<IReelAnimationActivator> anticipatorActivator, IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator, List<IconDescr> wildIcons, IWildEnumerator wildEnumerator)
                : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator,
                       featureActivator, wildIcons, wildEnumerator)
        {
            
        }
         
        /// <summary>
        /// Reports whether a reel takes part in any winning line by reducing each icon index of a
        /// line to its reel with idx % reelCount; with reelCount 5, index 7 falls on reel 2 and
        /// index 10 on reel 0.
        /// </summary>
        protected override bool ContainsReel(List<Line> winLines, List<List<int>> viewReels, int reel, List<int> wildIndxes)
        {
            return winLines.Any(line => line.IconsIndexes.Select(idx => idx % reelCount).Any(reelIndex => reelIndex == reel));
        }

        /// <summary>
        /// Default plan, in this listed order: wilds start together, the win sound begins, the line
        /// animation runs, wilds stop together, and the win sound is stopped last.
        /// </summary>
        protected override List<AbstractIntervalAction> MakeSequenceActions(List<List<int>> viewReels, List<AbstractIntervalAction> startWilds,
            List<AbstractIntervalAction> stopWilds, AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds, int blinkIterations)
        {
            return new List<AbstractIntervalAction>() {
                            new ParallelInterval(startWilds),
                            ActionPlans.Sounds.Play(sounds.GetWinSound()),
                            StartLineAnimations(Engine, lineRenderer, data, animationName, config.BlinkDuration,
                                       blinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),   
                            new ParallelInterval(stopWilds),
                            ActionPlans.Sounds.Stop(sounds.GetWinSound())   
                };
            
        }

        /// <summary>
        /// The start-spin sound is stopped first, and the line sound runs side by side with the
        /// line animation inside one ParallelInterval; unlike MakeSequenceActions, no win sound is
        /// played or stopped here.
        /// </summary>
        protected override List<AbstractIntervalAction> MakeCustomSequenceActions(List<List<int>> viewReels, List<AbstractIntervalAction> startWilds,
           List<AbstractIntervalAction> stopWilds, AnimationLinesData data,
           ISpinConfig config, IReelSoundModel sounds, int blinkIterations)
        {
            List<AbstractIntervalAction> configActionsSequence = new List<AbstractIntervalAction>();
            configActionsSequence.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
            configActionsSequence.Add(new ParallelInterval(startWilds));
            configActionsSequence.Add(
                new ParallelInterval(
                StartLineAnimations(Engine, lineRenderer, data, animationName, config.BlinkDuration,
                                        blinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
                ActionPlans.Sounds.StartLineSound(Engine, data, animationName, config.BlinkDuration, blinkIterations, sounds, WildIcons,
                                                    WildEnumerator, viewReels, wildActivator)));
            configActionsSequence.Add(new ParallelInterval(stopWilds));

            return configActionsSequence;
        }

        /// <summary>
        /// Same shape as MakeCustomSequenceActions, except that the start-spin sound is not stopped
        /// and the line animation is wrapped in a RepeatInterval. The animation takes
        /// config.BlinkIterations, while the line sound takes the blinkIterations argument.
        /// </summary>
        protected override List<AbstractIntervalAction> MakeRegularLineSequenceActions(List<List<int>> viewReels, 
            List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds, 
            AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds, int blinkIterations)
        {
            List<AbstractIntervalAction> regularLineActionsSequence = new List<AbstractIntervalAction>();
            regularLineActionsSequence.Add(new ParallelInterval(startWilds));
            regularLineActionsSequence.Add(
                new ParallelInterval(
                new RepeatInterval(StartLineAnimations(Engine, lineRenderer, data, animationName, config.BlinkDuration,
                                        config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator), 0),
                ActionPlans.Sounds.StartLineSound(Engine, data, animationName, config.BlinkDuration, blinkIterations, sounds, WildIcons,
                                                    WildEnumerator, viewReels, wildActivator)));
            regularLineActionsSequence.Add(new ParallelInterval(stopWilds));
            return regularLineActionsSequence;
        }

        /// <summary>
        /// Turns the ordered win batches into one SequenceInterval. Batch 0 only starts wilds,
        /// while every later batch first stops and starts wilds relative to the batch before it,
        /// then draws, blinks, stops icon animations and clears lines. When no step is produced, a
        /// zero-length EmptyIntervalAction is returned instead of an empty sequence.
        /// </summary>
        protected virtual AbstractIntervalAction StartLineAnimations(ReelEngine engine, IReelsLinesObject renderer, AnimationLinesData animationData,
                                                          string animation, float blinkDuration, int blinkIterations, List<IconDescr> wildIcons, IWildEnumerator wildEnumerator,  List<List<int>> viewReels,
                                                            IReelAnimationActivator wildActivator = null)
        {
            // Time the current batch's blink is stretched to; 0 means the blink keeps its own
            // duration.
            float wildDuration = 0f;
            // One blink action is built here and placed in the sequence for every batch that gets
            // a blink.
            AbstractIntervalAction blink = ActionPlans.Line.Blink(renderer, blinkDuration, blinkIterations);
            List<AbstractIntervalAction> startAnimations = new List<AbstractIntervalAction>();

            // Batch 0 adds steps only when it has lines; otherwise nothing is queued for it, not
            // even a blink.
            if (animationData[0].LinesBatch.Count > 0)
            {
                startAnimations.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[0].LinesBatch));
                // The wild part of batch 0 needs both an activator and at least one entry in
                // Wilds, whose entries are compared against each icon's Reel below.
                if (wildActivator != null && animationData[0].Wilds.Count > 0)
                {
                    IconIndex wildIcon = null;
                    // Only the first icon of the batch whose drawable index belongs to wildIcons
                    // is used to size the blink.
                    foreach (var icon in animationData[0].IconsBatch)
                    {
                        if (wildIcons.Any(p=>p.IconIndex == icon.DrawableIndex))
                        {
                            wildIcon = icon;
                            break;
                        }
                    }
                    if (wildIcon != null)
                    {
                        // That icon's cycle animation length becomes wildDuration; if the batch
                        // has no wild icon, it stays 0.
                        wildDuration = wildActivator.AnimationDuration(wildIcon.Reel, wildIcon.Line,
                                                                        wildIcon.DrawableIndex,
                                                                        WildActivator.CycleAnimation);                        
                    }
                    // The starts are deferred into a FuncIntervalAction, so positions are worked
                    // out when the sequence reaches this step, not when the plan is built.
                    startAnimations.Add(new FuncIntervalAction(() =>
                    {
                        for (int wi = 0; wi < animationData[0].Wilds.Count; wi++)
                        {
                            var wild = animationData[0].Wilds[wi];
                            // Every icon of the batch on that reel is started, so one entry in
                            // Wilds can start several cells.
                            var wildIcons2 = animationData[0].IconsBatch.FindAll(p => p.Reel == wild);
                            foreach (var wildIcon2 in wildIcons2)
                            {
                                var reelSize = viewReels[wildIcon2.Reel].Count;
                                var iconPerInWild = viewReels[wildIcon2.Reel].GetRange(wildIcon2.Line, reelSize - wildIcon2.Line).TakeWhile(p=> p == wildIcon2.DrawableIndex).ToList().Count();
                                // The enumerator maps line and run length to the position passed
                                // to the activator, and maps drawable index and reel to the wild
                                // index.
                                var iconPosition = wildEnumerator.GetIconPosition(wildIcon2.Line, iconPerInWild);
                                var wildIndex = wildEnumerator.GetIconIndex(wildIcon2.DrawableIndex, wildIcon2.Reel, viewReels);
                                wildActivator.Start(wildIcon2.Reel, iconPosition, wildIndex, WildActivator.CycleAnimation);
                            } 
                        }
                    }, true));             
                }
                // With a known wild duration, the shared blink is wrapped in a TimedIntervalAction
                // of that length; otherwise the bare blink is queued.
                startAnimations.Add(wildDuration > 0
                              ? new TimedIntervalAction(blink, wildDuration)
                              : blink);
            }

            // Each later batch is compared with the one just before it, so the batches must be in
            // play order.
            for (int i = 1; i < animationData.Count; i++)
            {
                // Reset per batch, so a duration found for an earlier batch does not carry over.
                wildDuration = 0;

                //Stopping previous wilds
                var prevWildAndIcons = new HashSet<IconIndex>(animationData[i - 1].IconsBatch);
                var wildAndIconsOfCurrWin = new HashSet<IconIndex>(animationData[i].IconsBatch);
                // After this call, prevWildAndIcons holds only the items of batch i-1 that are not
                // in batch i's set, and these are the cells the loop below stops.
                prevWildAndIcons.ExceptWith(wildAndIconsOfCurrWin);
                wildAndIconsOfCurrWin.ExceptWith(prevWildAndIcons);
                // Only leaving icons whose drawable index is a wild icon are stopped, and only
                // when an activator exists.
                foreach (var wild in prevWildAndIcons)
                {
                    int iconIndex = wild.DrawableIndex;
                    if (wildIcons.Any(p => p.IconIndex == iconIndex))
                    {
                        if (wildActivator != null)
                        {
                            var reel = wild.Reel;
                            var line = wild.Line;
                            var reelSize = viewReels[reel].Count;
                            var wildDrawableIndex = wild.DrawableIndex;
                            // Run length is counted as for batch 0, from this line downward.
                            var iconPerInWild = viewReels[reel].GetRange(line, reelSize - line).TakeWhile(p => p == wildDrawableIndex).ToList().Count;
                            var iconPosition = wildEnumerator.GetIconPosition(line, iconPerInWild);
                            var wildIndex = wildEnumerator.GetIconIndex(wild.DrawableIndex, reel, viewReels);
                            var prevReel = line > 0 ? line - 1 : line;
                            int prevIconIndex = prevReel != line ? viewReels[reel][prevReel] : -1;
                            if (prevIconIndex == wild.DrawableIndex)
                            {
                                for (int i1 = line; i1 >= 0; i1--)
                                {
                                    if (viewReels[reel][i1] == wild.DrawableIndex)
                                    {
                                        iconPosition = wildEnumerator.GetIconPosition(i1, iconPerInWild);
                                    }
                                }
                            }

                            // The stop is queued before this batch's lines are drawn, so an
                            // outgoing wild's cycle animation ends before the new batch blinks.
                            startAnimations.Add(new FuncIntervalAction(() =>
                            {
                                wildActivator.Stop(reel, iconPosition, wildIndex, WildActivator.CycleAnimation);
                            }, true));
                        }
                    }
                }

                //Starting new wilds
                foreach (var wild in wildAndIconsOfCurrWin)
                {
                    // Mirrors the stop loop above, with the same run length and topmost-position
                    // search, but queues wildActivator.Start for each wild icon of
                    // wildAndIconsOfCurrWin.
                    int iconIndex = wild.DrawableIndex;
                    if (wildIcons.Any(p => p.IconIndex == iconIndex))
                    {
                        if (wildActivator != null)
                        {
                            var reel = wild.Reel;
                            var line = wild.Line;
                            var reelSize = viewReels[reel].Count;
                            var wildDrawableIndex = wild.DrawableIndex;
                            var iconPerInWild = viewReels[reel].GetRange(line, reelSize-line).TakeWhile(p => p == wildDrawableIndex).ToList().Count;
                            var iconPosition = wildEnumerator.GetIconPosition(line, iconPerInWild);
                            var wildIndex = wildEnumerator.GetIconIndex(wild.DrawableIndex, reel ,viewReels);
                            var prevReel = line > 0 ? line - 1 : line;
                            int prevIconIndex = prevReel != line ? viewReels[reel][prevReel] : -1;
                            if (prevIconIndex == wild.DrawableIndex)
                            {
                                for (int i1 = line; i1 >= 0; i1--)
                                {
                                    if (viewReels[reel][i1] == wild.DrawableIndex)
                                    {
                                        iconPosition = wildEnumerator.GetIconPosition(i1, iconPerInWild);
                                    }
                                }
                            }

                            // Starts are queued after every stop of this batch.
                            startAnimations.Add(new FuncIntervalAction(() => {
                                wildActivator.Start(reel, iconPosition, wildIndex, WildActivator.CycleAnimation);
                            }, false));
                        }
                    }
                }

                // Sizes the blink for batch i and starts the repeated icon animation on each
                // animated icon.
                foreach (var windIconIndex in animationData[i].IconsBatch)
                {
                    if (windIconIndex.IsAnimated)
                    {
                        var icon = engine.IconModel.Icon(windIconIndex.DrawableIndex, true);
                        AbstractIntervalAction act;
                        // For an animated icon, wildDuration grows to the longest action found in
                        // the icon model under the animation name.
                        if (icon != null && icon.GetActions().TryGetValue(animation, out act) && act.DurationInMilliseconds > wildDuration)
                        {
                            wildDuration = act.DurationInMilliseconds;
                        }

                        if (animationData[i].Wilds.Count > 0 && wildActivator != null)
                        {
                            // When the batch has wilds, the first wild icon of the batch supplies
                            // line and drawable index, paired with the current icon's reel, and
                            // its activator duration replaces the value found so far rather than
                            // being compared with it.
                            var testIcon =
                               animationData[i].IconsBatch.FindAll(p => wildIcons.Any(wild => wild.IconIndex == p.DrawableIndex))
                               .FirstOrDefault();
                            if (testIcon != null)
                            {
                                wildDuration = wildActivator.AnimationDuration(windIconIndex.Reel, testIcon.Line,
                                                                                testIcon.DrawableIndex,
                                                                                WildActivator.CycleAnimation);
                            }
                        }

                        startAnimations.Add(ActionPlans.Line.StartAnimationOnIcon(engine, windIconIndex.Reel, windIconIndex.Line, "repeated"));
                    }
                    else if (wildActivator != null)
                    {
                        // A non-animated icon replaces wildDuration outright with its cycle
                        // length, so the last such icon in the batch can set it lower.
                        wildDuration = wildActivator.AnimationDuration(windIconIndex.Reel, windIconIndex.Line,
                                                                        windIconIndex.DrawableIndex,
                                                                        WildActivator.CycleAnimation);
                    }
                }

                // Lines of batch i are added only after its wilds were stopped and started and its
                // icon animations were queued.
                startAnimations.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[i].LinesBatch));
                startAnimations.Add(wildDuration > 0
                              ? new TimedIntervalAction(blink, wildDuration)
                              : blink);

                // The repeated animation is stopped on every icon of the batch before the lines
                // are cleared.
                foreach (var winIconIndex in animationData[i].IconsBatch)
                {
                    startAnimations.Add(ActionPlans.Line.StopAnimationOnIcon(engine, winIconIndex.Reel, winIconIndex.Line, "repeated"));
                }
                // Each later batch clears its own lines after its blink and icon stops.
                startAnimations.Add(ActionPlans.Line.ClearLines(renderer));
            }
            return startAnimations.Count > 0 ? new SequenceInterval(startAnimations) : new EmptyIntervalAction(0f);
        } 
    }
}
