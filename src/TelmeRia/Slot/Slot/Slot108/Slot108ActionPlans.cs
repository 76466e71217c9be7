/*
 * Builds the timed action sequences that play win sounds and that stop the reels with anticipation
 * effects. Each public method collects interval actions into a list and wraps them in a
 * SequenceInterval, or returns an EmptyIntervalAction; nothing plays until the caller runs the
 * returned action. In the spin plan, the private helpers add sub-sequences to the same shared list
 * at positions recorded inside the reel loop. The order of calls in that loop therefore sets when
 * each effect happens. Lambdas capture a per-reel copy of the loop index, so each queued action
 * targets its own reel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot94;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot108
{
    public static class Slot108ActionPlans
    {
        public static class Sounds
        {
            /// <summary>
            /// Batch 0 is handled apart from the others and must exist, since it is indexed without
            /// a count check. If batch 0 has lines, the win sound plays once. Each later batch then
            /// plays one icon sound for a length taken from icon animation durations.
            /// </summary>
            public static AbstractIntervalAction StartLineSound(ReelEngine engine,
                AnimationLinesData animationData,
                string animation,
                float blinkDuration,
                int blinkIterations,
                IReelSoundModel sounds,
                List<IconDescr> wildIcons,
                IWildEnumerator wildEnumerator,
                List<List<int>> viewReels,
                IReelAnimationActivator wildActivator = null)
            {
                var acts = new List<AbstractIntervalAction>();

                if (animationData[0].LinesBatch.Count > 0)
                {
                    // Blink is built with a null target only to read its duration, which is the
                    // default length of the win sound.
                    float speed = ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).DurationInMilliseconds;

                    if (wildActivator != null && animationData[0].Wilds.Count > 0)
                    {
                        // The first icon in batch 0 whose drawable index matches a wild descriptor
                        // supplies its cycle-animation duration, which replaces the blink length.
                        var winningIcon = animationData[0].IconsBatch.FindAll(p => wildIcons.Any(wild => wild.IconIndex == p.DrawableIndex)).FirstOrDefault();
                        if (winningIcon != null)
                        {
                            speed = wildActivator.AnimationDuration(winningIcon.Reel, winningIcon.Line, winningIcon.DrawableIndex, WildActivator.CycleAnimation);
                        }
                    }

                    // The start-spin sound is stopped before the win sound starts, and the win
                    // sound is stopped only after the delay.
                    acts.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
                    acts.Add(ActionPlans.Sounds.Play(sounds.GetWinSound()));
                    acts.Add(ActionPlans.Delay(speed));
                    acts.Add(ActionPlans.Sounds.Stop(sounds.GetWinSound()));
                }


                // Each later batch adds its own play, delay and stop steps, so batch sounds play
                // one after another in list order.
                for (int i = 1; i < animationData.Count; i++)
                {
                    // If no animated icon has the named action, the duration stays 0. The icon
                    // sound is then stopped straight after it starts.
                    float duration = 0f;
                    int iconId = -1;
                    var iconsBatch = animationData[i].IconsBatch;

                    foreach (var iconIndex in iconsBatch)
                    {
                        if (iconIndex.IsAnimated)
                        {
                            var iconNode = engine.IconModel.Icon(iconIndex.DrawableIndex, true, iconIndex.Reel) as ControlNode;
                            Monosyne.Actions.AbstractAction animationAction;
                            // Only icons that resolve to a ControlNode and have the named action
                            // count. The delay is the longest such action, so actions of 800 and
                            // 1200 ms give 1200.
                            if (iconNode != null && iconNode.Actions.TryGetValue(animation, out animationAction))
                            {
                                var animationActionDuration = ((AbstractIntervalAction) animationAction).DurationInMilliseconds;
                                if (animationActionDuration > duration)
                                {
                                    duration = animationActionDuration;
                                }
                            }

                            // When the batch has wilds, the inner loop leaves viewIconId at the
                            // last wild in the batch. It is mapped to a real id, and duration is
                            // overwritten, not maximised, with that wild's cycle duration at the
                            // current icon's reel and line. The last animated icon processed
                            // therefore decides.
                            if (animationData[i].Wilds.Count > 0 && wildActivator != null)
                            {
                                int viewIconId = -1;
                                foreach (IconIndex icon in iconsBatch.Where(icon => wildIcons.Any(wild => wild.IconIndex == icon.DrawableIndex)))
                                {
                                    viewIconId = icon.DrawableIndex;
                                }
                                if (viewIconId != -1)
                                {
                                    int realIconId = wildEnumerator.GetIconIndex(viewIconId, iconIndex.Reel, viewReels);
                                    duration = wildActivator.AnimationDuration(iconIndex.Reel, iconIndex.Line, realIconId, WildActivator.CycleAnimation);
                                }
                            }

                            // The sound comes from the first animated icon that is not a wild.
                            if (iconId == -1 && !wildIcons.Any(wildIcon => wildIcon.IconIndex == iconIndex.DrawableIndex))
                            {
                                iconId = iconIndex.DrawableIndex;
                            }
                        }
                    }

                    // Falls back to the first icon when every animated icon is a wild or none is
                    // animated. An empty batch leaves iconId at -1, and -1 is passed to
                    // GetIconSound.
                    if (iconId == -1 && iconsBatch.Any())
                    {
                        iconId = iconsBatch.First().DrawableIndex;
                    }

                    var iconSound = engine.IconModel.GetIconSound(iconId);
                    
                    acts.Add(ActionPlans.Sounds.Play(iconSound));
                    acts.Add(ActionPlans.Delay(duration));
                    acts.Add(ActionPlans.Sounds.Stop(iconSound));
                }

                // The list is empty only when batch 0 has no lines and there is no other batch.
                return acts.Count <= 0 ? new EmptyIntervalAction(0) : new SequenceInterval(acts);
            }
        }

        public static class Spin
        {
            /// <summary>
            /// Needs the first activator to be a CompositeReelAnimationActivator that wraps an
            /// AnticipateIconActivator, and at least one anticipation icon. If either is missing,
            /// an empty action is returned and this plan stops no reels. Only the first
            /// anticipation icon and index 0 of MinIconsForWin and AnticipationReels are used.
            /// </summary>
            public static AbstractIntervalAction AnticipationSpinStop(ReelEngine engine,
                List<List<int>> viewReels,
                IAnticipationConfig config,
                ISpinConfig spinConfig,
                IList<IReelAnimationActivator> anticipatorActivators,
                IReelSoundModel sounds)
            {
                var anticipatorActivator = anticipatorActivators.FirstOrDefault() as CompositeReelAnimationActivator;
                if (anticipatorActivator == null)
                {
                    return new EmptyIntervalAction(0);
                }

                var iconActivator = anticipatorActivator.WrapedActivators.OfType<AnticipateIconActivator>().FirstOrDefault();
                if (iconActivator == null || config.AnticipationIcons.Length == 0)
                {
                    return new EmptyIntervalAction(0);
                }

                // These counters run while the plan is built, from the already known viewReels,
                // not while it plays.
                int reelsStopped = 0;
                int anticipatedIconsCount = 0;
                bool isAnticipating = false;
                var actions = new List<AbstractIntervalAction>();
                var velocity = new Vector2D(0, config.AnticipatedSpinSpeed);
                var anticipatedIcon = config.AnticipationIcons.First();

                var stopReelSound = sounds.GetStopReelSound();
                // The stop-reel sound is tied to the engine's direction-change event when the
                // sequence starts, not at build time, and untied at its end.
                Action<int> playStop = i => stopReelSound.PlaySound();
                actions.Add(new FuncIntervalAction(() => engine.ReelDirectionChange += playStop));

                for (int i = 0; i < viewReels.Count; i++)
                {
                    int closureReel = i;
                    // Remembers where this reel's stop delay sits, so it can be swapped for the
                    // longer anticipating delay.
                    int viewActionIndex = actions.Count;
                    actions.Add(ActionPlans.Delay(spinConfig.SpinStopDelay));
                    actions.Add(new FuncIntervalAction(() => engine.Stop(closureReel, viewReels[closureReel])));
                    // Inserting at this position places the reel-anticipation steps right after
                    // this reel's engine.Stop call and before the next reel's delay.
                    int stopActionPosition = actions.Count;
                    // Once isAnticipating is set, later reels get only their delay and stop, with
                    // no anticipation steps.
                    if (!isAnticipating)
                    {
                        ++reelsStopped;
                        // This check runs before the current reel is counted. With
                        // MinIconsForWin[0] = 3, two earlier reels showing the icon make this reel
                        // wait ContinueDurationAnticipating.
                        if (anticipatedIconsCount >= config.MinIconsForWin[0] - 1)
                        {
                            actions[viewActionIndex] = ActionPlans.Delay(config.ContinueDurationAnticipating);
                        }
                        // Only presence is tested, so a reel showing the icon twice counts once.
                        bool ViewReelIconIsAnticipated = viewReels[closureReel].Contains(anticipatedIcon);
                        if (ViewReelIconIsAnticipated)
                        {
                            ++anticipatedIconsCount;
                        }

                        // After counting this reel, reaching the threshold speeds up the reels
                        // that follow. On the last reel, it instead only stops the effects once
                        // that reel halts.
                        if (anticipatedIconsCount >= config.MinIconsForWin[0] - 1)
                        {
                            if (closureReel < viewReels.Count - 1)
                            {
                                StartReelAnticipation(engine, config, anticipatorActivators, sounds, closureReel, anticipatorActivator, anticipatedIcon, velocity, actions, stopActionPosition);
                            }
                            else
                            {
                                StartReelAnticipationForLastReel(engine, sounds, actions, closureReel, anticipatorActivator, anticipatedIcon);
                            }
                        }

                        if (ViewReelIconIsAnticipated)
                        {
                            // Appended after any reel-anticipation steps, so the icon effect
                            // starts after them for the same reel.
                            StartIconAnticipator(engine, viewReels, sounds, actions, closureReel, iconActivator, anticipatedIcon);
                        }

                        // Ends anticipation when the win can no longer be reached. With 5
                        // anticipation reels, MinIconsForWin[0] = 3, and 3 reels stopped with no
                        // icon, 5 - 3 + 0 = 2, which is below 3.
                        if ((config.AnticipationReels[0].Length - reelsStopped + anticipatedIconsCount) < config.MinIconsForWin[0])
                        {
                            isAnticipating = true;
                            StopAnticipation(sounds, actions, closureReel, anticipatorActivator, anticipatedIcon);
                        }
                    }
                }

                // After all reels stop, the sound and non-icon activators are stopped for the reel
                // at AnticipationReels[0][ReelCount - 1]. That array must therefore hold at least
                // ReelCount entries.
                actions.Add(ActionPlans.Spin.WaitForSlotStop(engine));
                actions.Add(new FuncIntervalAction(() =>
                {
                    sounds
                        .GetAnticipatorSound(config.AnticipationReels[0][engine.ReelConfig.ReelCount - 1], 0)
                        ?.Stop();
                    
                    foreach (var activator in anticipatorActivator.WrapedActivators.Where(compActivator => !(compActivator is AnticipateIconActivator)))
                    {
                        activator.Stop(config.AnticipationReels[0][engine.ReelConfig.ReelCount - 1], 0, anticipatedIcon, -1);
                    }
                }));

                // If anticipation was still running and the last reel shows the icon, the sequence
                // waits for the icon animation on the last reel.
                if (!isAnticipating && viewReels[viewReels.Count - 1].Contains(anticipatedIcon))
                {
                    actions.Add(ActionPlans.Delay(iconActivator.AnimationDuration(engine.ReelConfig.ReelCount - 1, 0, anticipatedIcon, 0)));
                }

                actions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));
                // Detaching at the end keeps the stop sound from firing on direction changes after
                // this sequence.
                actions.Add(new FuncIntervalAction(() => engine.ReelDirectionChange -= playStop));
                return new SequenceInterval(actions);
            }

            /// <summary>
            /// The last reel has no reels after it to accelerate. The plan waits for it to stop,
            /// then stops every wrapped activator, including the icon one, and the anticipator
            /// sound.
            /// </summary>
            private static void StartReelAnticipationForLastReel(ReelEngine engine, IReelSoundModel sounds,
                List<AbstractIntervalAction> actions, int closureReel,
                CompositeReelAnimationActivator compositeActivator, int anticipatedIcon)
            {
                actions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
                actions.Add(new FuncIntervalAction(() =>
                {
                    foreach (var activator in compositeActivator.WrapedActivators)
                        activator.Stop(closureReel, 0, anticipatedIcon, anticipatedIcon);
                    sounds.GetAnticipatorSound(closureReel, 0)?.Stop();
                }));
            }

            /// <summary>
            /// Waits for this reel to stop and ends its non-icon effects. It then starts
            /// anticipatorActivators[0] on the next reel; this is the same composite the caller
            /// cast. Next it plays the acceleration sound and changes the velocity of every later
            /// reel over AcceleratedDuration.
            /// </summary>
            private static void StartReelAnticipation(ReelEngine engine, IAnticipationConfig config, IList<IReelAnimationActivator> anticipatorActivators,
                IReelSoundModel sounds, int closureReel, CompositeReelAnimationActivator compositeActivator,
                int anticipatedIcon, Vector2D velocity, List<AbstractIntervalAction> actions, int stopActionPos)
            {
                var startReelAnticipatorActions = new List<AbstractIntervalAction>()
                {
                    ActionPlans.Spin.WaitForStopReel(engine, closureReel),
                    new FuncIntervalAction(() =>
                    {
                        foreach (var activator in compositeActivator.WrapedActivators.Where(compActivator => !(compActivator is AnticipateIconActivator)))
                            activator.Stop(closureReel, 0, anticipatedIcon, anticipatedIcon);
                        sounds.GetAnticipatorSound(closureReel, 0)?.Stop();
                    }),
                    new FuncIntervalAction(() => anticipatorActivators[0].Start(closureReel + 1, 0, anticipatedIcon, anticipatedIcon)),
                    ActionPlans.Sounds.Play(sounds.GetReelAccelerationSound()),
                    new FuncIntervalAction(() =>
                    {
                        for (int j = closureReel + 1; j < engine.ReelConfig.ReelCount; ++j)
                            engine.ChangeVelocity(j, velocity, config.AcceleratedDuration);
                    })
                };
                actions.Insert(stopActionPos, new SequenceInterval(startReelAnticipatorActions));
            }

            private static void StartIconAnticipator(ReelEngine engine, List<List<int>> viewReels, IReelSoundModel sounds,
                List<AbstractIntervalAction> actions, int closureReel, AnticipateIconActivator iconActivator, int anticipatedIcon)
            {
                // The caller has just added to the list, so inserting at its end equals appending
                // after this reel's earlier steps.
                int iconActionsPos = actions.Count;

                var startIconAnticipatorActions = new List<AbstractIntervalAction>()
                {
                    ActionPlans.Spin.WaitForStopReel(engine, closureReel),
                    new FuncIntervalAction(() =>
                    {
                        if (iconActivator != null)
                        {
                            // The icon activator starts at the row of the first occurrence of the
                            // icon on this reel.
                            int iconIndex = viewReels[closureReel].IndexOf(anticipatedIcon);
                            iconActivator.Start(closureReel, iconIndex, anticipatedIcon, anticipatedIcon);
                        }
                        sounds.GetAnticipatorSound(closureReel, 0)?.Play();
                    })
                };
                actions.Insert(iconActionsPos, new SequenceInterval(startIconAnticipatorActions));
            }

            /// <summary>
            /// Appended with no wait for a reel stop, so the effects for this reel end as soon as
            /// the sequence reaches this step.
            /// </summary>
            private static void StopAnticipation(IReelSoundModel sounds, List<AbstractIntervalAction> actions, int closureReel,
            CompositeReelAnimationActivator compositeActivator, int anticipatedIcon)
            {
                actions.Add(new FuncIntervalAction(() =>
                {
                    foreach (var activator in compositeActivator.WrapedActivators.Where(compActivator => !(compActivator is AnticipateIconActivator)))
                        activator.Stop(closureReel, 0, anticipatedIcon, anticipatedIcon);
                    sounds.GetAnticipatorSound(closureReel, 0)?.Stop();
                }));
            }
        }
    }
}
