/*
 * Builds the Slot74 line-win presentation as one sequence of interval actions from an
 * AnimationLinesData list. Entry 0 drives an opening step that draws all its lines at once,
 * optionally starts wild animations and blinks. Each later entry i is one step: BuildWildActions
 * stops and starts wilds, the step's icons get the "repeated" animation, the drawn lines are
 * replaced by the animation for line i-1 of entry 0, a blink plays, and the icon animations are
 * stopped. Each blink is wrapped in a TimedIntervalAction whenever a positive icon or wild
 * duration was found for its step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Icons;
using TelmeRia.Core.ReelsSceneObjects;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot74
{
    public static partial class Slot74ActionPlans
    {
        public static class Line
        {
            /// <summary>
            /// animationData must hold at least one entry, since entry 0 is read unconditionally,
            /// and entry 0's LinesBatch is expected to hold one line per later entry. When no
            /// action is added, an EmptyIntervalAction of zero duration is returned instead of an
            /// empty sequence.
            /// </summary>
            public static AbstractIntervalAction StartLineAnimations(Slot74LineAnimationComponent lineAnimationComponent, Core.ReelEngine engine, IReelsLinesObject renderer,
               AnimationLinesData animationData, string animation, float blinkDuration, int blinkIterations,
               List<IconDescr> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels, IReelAnimationActivator wildActivator = null)
            {
                var wildActionsDuration = 0f;
                // One blink action is built up front and reused for every step's blink.
                var blinkAction = Core.BaseGame.ActionPlans.Line.Blink(renderer, blinkDuration, blinkIterations);
                var lineActions = new List<AbstractIntervalAction>();
                // The opening step is skipped entirely when entry 0 has no lines.
                if (animationData[0].LinesBatch.Count > 0)
                {
                    lineActions.Add(Core.BaseGame.ActionPlans.Line.AddLinesToDraw(renderer, animationData[0].LinesBatch));
                    if (wildActivator != null && animationData[0].Wilds.Count > 0)
                    {
                        IconIndex icon = null;
                        // Finds the first icon of the batch whose drawable index is listed in
                        // wildIcons; only its animation duration is read, to time the opening
                        // blink.
                        foreach (var iconIndex in animationData[0].IconsBatch)
                        {
                            if (wildIcons.Any(p => p.IconIndex == iconIndex.DrawableIndex))
                            {
                                icon = iconIndex;
                                break;
                            }
                        }

                        if (icon != null)
                            wildActionsDuration = wildActivator.AnimationDuration(icon.Reel, icon.Line, icon.DrawableIndex, WildActivator.CycleAnimation);

                        // Wild positions are worked out inside the action, so viewReels is read
                        // when the sequence reaches this step, not when the plan is built.
                        lineActions.Add(new FuncIntervalAction(() =>
                        {
                            for (var i = 0; i < animationData[0].Wilds.Count; i++)
                            {
                                var wild = animationData[0].Wilds[i];
                                // Here a wild value (a reel index) is compared against Reel, and
                                // the lookups below index viewReels by that Reel.
                                foreach (var batchIcon in animationData[0].IconsBatch.FindAll(p => p.Reel == wild))
                                {
                                    var reel = batchIcon.Reel;
                                    var count = viewReels[reel].Count;
                                    // Counts how many cells in a row, from this one downward, hold
                                    // this wild's icon, giving the height of a stacked wild.
                                    var wildDrawableIndex = viewReels[reel].GetRange(batchIcon.Line, count - batchIcon.Line).TakeWhile(p => p == batchIcon.DrawableIndex).ToList<int>();
                                    var wildPosition = wildEnumerator.GetIconPosition(batchIcon.Line, wildDrawableIndex.Count);
                                    var wildIconIndex = wildEnumerator.GetIconIndex(batchIcon.DrawableIndex, batchIcon.Reel, viewReels);
                                    wildActivator.Start(batchIcon.Reel, wildPosition, wildIconIndex, WildActivator.CycleAnimation);
                                }
                            }
                        }, true));
                    }
                    
                    // The blink follows the wild start and is timed by the wild duration when one
                    // was found.
                    lineActions.Add(wildActionsDuration > 0f ? new TimedIntervalAction(blinkAction, wildActionsDuration) : blinkAction);
                }

                for (var i = 1; i < animationData.Count; i++)
                {
                    wildActionsDuration = 0f;
                    // Wild stop and start actions for this step come before its icon animations
                    // start.
                    BuildWildActions(lineActions, animationData, wildIcons, wildEnumerator, viewReels, i, wildActivator);

                    // The duration is overwritten rather than maxed across kinds: animated icons
                    // keep the longest matching view action, but a wild activator duration
                    // replaces it, and so does each non-animated icon when an activator is given,
                    // so the last icon that sets it wins.
                    foreach (var iconIndex in animationData[i].IconsBatch)
                    {
                        if (iconIndex.IsAnimated)
                        {
                            // Icons with no ControlNode view, or no action under the given
                            // animation name, add nothing to the duration.
                            var controlView = engine.IconModel.Icon(iconIndex.DrawableIndex, true, 0) as ControlNode;
                            AbstractAction action;
                            if (controlView != null && controlView.Actions.TryGetValue(animation, out action))
                            {
                                var animationAction = action as AbstractIntervalAction;
                                if (animationAction.DurationInMilliseconds > wildActionsDuration)
                                    wildActionsDuration = animationAction.DurationInMilliseconds;
                            }

                            if (animationData[i].Wilds.Count > 0 && wildActivator != null)
                            {
                                var wildIcon = animationData[i].IconsBatch.FindAll(p => wildIcons.Any(wild => wild.IconIndex == p.DrawableIndex)).FirstOrDefault();
                                if (wildIcon != null)
                                    wildActionsDuration = wildActivator.AnimationDuration(wildIcon.Reel, wildIcon.Line, wildIcon.DrawableIndex, WildActivator.CycleAnimation);
                            }

                            lineActions.Add(Core.BaseGame.ActionPlans.Line.StartAnimationOnIcon(engine, iconIndex.Reel, iconIndex.Line, "repeated"));
                        }
                        else if (wildActivator != null)
                        {
                            wildActionsDuration = wildActivator.AnimationDuration(iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex, WildActivator.CycleAnimation);
                        }
                    }
                    
                    // Lines left from the opening step or the previous step are cleared before
                    // this step's single line animation.
                    lineActions.Add(Core.BaseGame.ActionPlans.Line.ClearLines(renderer));
                    // Step i draws line i-1 of entry 0; entry 1 uses the first line and entry 3
                    // the third.
                    lineActions.Add(lineAnimationComponent.CreateLineAnimation(animationData[i].IconsBatch, animationData[0].LinesBatch[i - 1]));
                    lineActions.Add(wildActionsDuration > 0f ? new TimedIntervalAction(blinkAction, wildActionsDuration) : blinkAction);

                    foreach (var iconIndex in animationData[i].IconsBatch)
                    {
                        lineActions.Add(Core.BaseGame.ActionPlans.Line.StopAnimationOnIcon(engine, iconIndex.Reel, iconIndex.Line, "repeated"));
                    }
                }

                return lineActions.Count > 0 ? new SequenceInterval(lineActions) : new EmptyIntervalAction(0f);
            }

            /// <summary>
            /// Appends Stop actions for wild icons of step animationDataIndex-1 that are absent
            /// from step animationDataIndex, then Start actions for wild icons of the new step.
            /// Nothing is added when wildActivator is null. Positions and icon indices are computed
            /// now from viewReels and captured by the actions.
            /// </summary>
            private static void BuildWildActions(List<AbstractIntervalAction> actions, AnimationLinesData animationData, List<IconDescr> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels,
                int animationDataIndex, IReelAnimationActivator wildActivator = null)
            {
                var animatedWildsToStop = new HashSet<IconIndex>(animationData[animationDataIndex - 1].IconsBatch);
                var animatedWildsToStart = new HashSet<IconIndex>(animationData[animationDataIndex].IconsBatch);
                // Icons are matched by IconIndex equality; the stop set keeps only previous-step
                // icons missing from the current step.
                animatedWildsToStop.ExceptWith(animatedWildsToStart);
                animatedWildsToStart.ExceptWith(animatedWildsToStop);
                foreach (var wild in animatedWildsToStop)
                {
                    var iconIndex = wild.DrawableIndex;
                    if (wildIcons.Any(p => p.IconIndex == iconIndex) && wildActivator != null)
                    {
                        var reel = wild.Reel;
                        var wildLine = wild.Line;
                        var count = viewReels[reel].Count;
                        // Stack height: the number of consecutive cells from the wild's line
                        // downward holding the same drawable index.
                        var wildDrawableIndex = viewReels[reel].GetRange(wildLine, count - wildLine).TakeWhile(p => p == wild.DrawableIndex).Count<int>();
                        var wildIndex = wildEnumerator.GetIconIndex(wild.DrawableIndex, reel, viewReels);
                        var wildPosition = wildEnumerator.GetIconPosition(wildLine, wildDrawableIndex);
                        var previousIndex = wildLine > 0 ? wildLine - 1 : wildLine;
                        var previousDrawableIndex = wildLine != previousIndex ? viewReels[reel][previousIndex] : -1;
                        if (previousDrawableIndex == wild.DrawableIndex)
                        {
                            for (var i = wildLine; i >= 0; i--)
                            {
                                if (viewReels[reel][i] == wild.DrawableIndex)
                                    wildPosition = wildEnumerator.GetIconPosition(i, wildDrawableIndex);
                            }
                        }
                        // The closure captures the values computed above, so Stop uses the column
                        // as it was when the plan was built.
                        actions.Add(new FuncIntervalAction(() =>
                        {
                            wildActivator.Stop(reel, wildPosition, wildIndex, WildActivator.CycleAnimation);
                        }, true));
                    }
                }

                foreach (var wild in animatedWildsToStart)
                {
                    var iconIndex = wild.DrawableIndex;
                    if (wildIcons.Any(p => p.IconIndex == iconIndex) && wildActivator != null)
                    {
                        var reel = wild.Reel;
                        var wildLine = wild.Line;
                        // Starts use the same stack-height and topmost-line rules as stops.
                        var count = viewReels[reel].Count;
                        var wildDrawableIndex = wild.DrawableIndex;
                        var iconsCount = viewReels[reel].GetRange(wildLine, count - wildLine).TakeWhile(p => p == wildDrawableIndex).Count<int>();
                        var wildIndex = wildEnumerator.GetIconIndex(wild.DrawableIndex, reel, viewReels);
                        var wildPosition = wildEnumerator.GetIconPosition(wildLine, iconsCount);
                        var previousIndex = wildLine > 0 ? wildLine - 1 : wildLine;
                        var previousDrawableIndex = wildLine != previousIndex ? viewReels[reel][previousIndex] : -1;
                        if (previousDrawableIndex == wild.DrawableIndex)
                        {
                            for (var i = wildLine; i >= 0; i--)
                            {
                                if (viewReels[reel][i] == wild.DrawableIndex)
                                    wildPosition = wildEnumerator.GetIconPosition(i, iconsCount);
                            }
                        }
                        
                        // Start actions are added after all Stop actions, so leaving wilds are
                        // stopped before arriving ones start.
                        actions.Add(new FuncIntervalAction(() =>
                        {
                            wildActivator.Start(reel, wildPosition, wildIndex, WildActivator.CycleAnimation);
                        }, false));
                    }
                }
            }
        }
    }
}
