/*
 * Builds one sequential plan that stops the reels left to right and drives anticipation along the
 * way. For each anticipation icon it counts hits on that icon's anticipation reels. When a count
 * reaches one less than MinIconsForWin[0], every later reel is accelerated and later stops are
 * slowed down. When a win is no longer reachable, that icon's anticipation effects and sounds are
 * stopped and it is skipped for the rest of the stops. A reel-direction handler plays the
 * stop-reel sound; it is subscribed at the start of the plan and removed at the end, after the
 * slot has stopped and all anticipation sounds are silenced.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot90
{
    class MermaidFantasyAnticipatorAnimation
    {
        public static AbstractIntervalAction AnticipationSpinStop(
                    ReelEngine engine,
                    List<List<int>> viewReels,
                    IAnticipationConfig config,
                    ISpinConfig spinConfig,
                    IList<IReelAnimationActivator> anticipatorActivators,
                    IReelSoundModel sounds)
        {
            // The three arrays are filled while the plan is built, one slot per anticipation icon:
            // hits so far, anticipation reels passed so far, and whether a win is out of reach.
            var currentCount = new int[config.AnticipationIcons.Length];
            var availableReelCount = new int[config.AnticipationIcons.Length];
            var nowLosing = new bool[config.AnticipationIcons.Length];

            List<AbstractIntervalAction> sequenceActions = new List<AbstractIntervalAction>();
            Vector2D velocity = new Vector2D(0, config.AnticipatedSpinSpeed);

            // The stop sound is stopped and then played again, so quick direction changes restart
            // it rather than overlapping.
            System.Action<int> playstop = (x) =>
                {
                    var file = sounds.GetStopReelSound();
                    if (file != null)
                    {
                        file.Stop();
                        file.Play();
                    }
                };

            // Subscription happens when the plan plays, not while it is built, and it is paired
            // with the unsubscribe at the end of the plan.
            sequenceActions.Add(new FuncIntervalAction(() =>
            {
                engine.ReelDirectionChange += playstop;
            }
            ));

            for (int i = 0; i < viewReels.Count; i++)
            {
                int closureReel = i;

                // Remembers where this reel's pre-stop delay sits, so a later check can swap it
                // for the anticipation delay.
                var soundIndex = sequenceActions.Count;
                
                sequenceActions.Add(ActionPlans.Delay(spinConfig.SpinStopDelay));
                sequenceActions.Add(
                    MermaidFantasyUtils.GetReelWildsDelay(closureReel));
                sequenceActions.Add(
                    new FuncIntervalAction(
                    () =>
                    {
                        engine.Stop(closureReel, viewReels[closureReel]);
                    }));
                // Position just after this reel's stop call. The acceleration sequence is inserted
                // here so it runs before any other per-reel actions added in this iteration.
                var playAnticipatorOnStop = sequenceActions.Count;

                for (int j = 0; j < config.AnticipationIcons.Length; j++)
                {
                    // Once an icon can no longer win, it adds no more actions and does not count
                    // further reels.
                    if (nowLosing[j])
                    {
                        continue;
                    }

                    if (System.Array.IndexOf(config.AnticipationReels[j], i) != -1)
                    {
                        availableReelCount[j] += 1;
                        int closureAnticipator = j;

                        // When enough hits were seen on earlier reels, this reel's SpinStopDelay
                        // is replaced by ContinueDurationAnticipating, which stretches the
                        // anticipated stops.
                        if (currentCount[closureAnticipator] >= config.MinIconsForWin[0] - 1)
                        {
                            sequenceActions[soundIndex] = ActionPlans.Delay(config.ContinueDurationAnticipating);
                        }

                        if (viewReels[i].Contains(config.AnticipationIcons[j]))
                        {
                            currentCount[closureAnticipator] += 1;

                            // Reaching exactly MinIconsForWin[0] - 1 hits starts the acceleration.
                            // With a minimum of 3, the second hit triggers it.
                            if (currentCount[closureAnticipator] == config.MinIconsForWin[0] - 1)
                            {
                                List<AbstractIntervalAction> anticipatorSequence = new List<AbstractIntervalAction>();
                                anticipatorSequence.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
                                anticipatorSequence.Add(ActionPlans.Sounds.Play(sounds.GetReelAccelerationSound()));

                                anticipatorSequence.Add(new FuncIntervalAction(
                                    () =>
                                    {
                                        // Every reel after the current one speeds up to the
                                        // anticipated velocity over AcceleratedDuration.
                                        for (int j2 = closureReel + 1; j2 < engine.ReelConfig.ReelCount; j2++)
                                        {
                                            engine.ChangeVelocity(j2, velocity, config.AcceleratedDuration);
                                        }
                                    }));

                                sequenceActions.Insert(playAnticipatorOnStop, new SequenceInterval(anticipatorSequence));
                            }
                            else
                            {
                                sequenceActions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
                            }

                            int j1 = j;
                            sequenceActions.Add(
                                new FuncIntervalAction(
                                    () =>
                                    {
                                        anticipatorActivators[j1].Start(
                                            closureReel, closureAnticipator, -1, config.AnticipationIcons[closureAnticipator]);
                                        var sound = sounds.GetAnticipatorSound(closureReel, closureAnticipator);
                                        if (sound != null)
                                        {
                                            sound.Play();
                                        }
                                    }));
                        }
                        else
                        {
                            // Best case still possible: remaining anticipation reels plus current
                            // hits. With 5 reels, 3 passed, 1 hit and a minimum of 3, 5 - 3 + 1 =
                            // 3, so a win is still possible; with 0 hits it gives 2 and the icon
                            // is dropped.
                            bool canGetWin = config.AnticipationReels[j].Length - availableReelCount[j] + currentCount[closureAnticipator]
                                             >= config.MinIconsForWin[0];
                            if (!canGetWin)
                            {
                                // Effects are only undone when something was started, that is,
                                // when at least one hit was seen.
                                if (currentCount[closureAnticipator] != 0)
                                {
                                    sequenceActions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));

                                    sequenceActions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));

                                    var j1 = j;
                                    // Worked out while the plan is built, so the closure sees the
                                    // count as it stood at this reel.
                                    var isLose = currentCount[j] < config.MinIconsForWin[0];
                                    sequenceActions.Add(
                                        new FuncIntervalAction(
                                            () =>
                                            {
                                                for (int k = 0; k < config.AnticipationReels[closureAnticipator].Length; k++)
                                                {
                                                    if (isLose)
                                                    {
                                                        anticipatorActivators[j1].Stop(
                                                            config.AnticipationReels[closureAnticipator][k], closureAnticipator, -1, closureAnticipator);
                                                    }
                                                    var sound = sounds.GetAnticipatorSound(config.AnticipationReels[closureAnticipator][k], closureAnticipator);
                                                    if (sound != null)
                                                    {
                                                        sound.Stop();
                                                    }
                                                }
                                            }));
                                }
                                nowLosing[j] = true;
                            }
                        }
                    }
                }                
            }

            // Final cleanup waits until every reel has stopped, then silences every anticipation
            // sound on every configured reel.
            sequenceActions.Add(ActionPlans.Spin.WaitForSlotStop(engine));

            sequenceActions.Add(
                    new FuncIntervalAction(
                        () =>
                        {
                            for (int j = 0; j < config.AnticipationIcons.Length; j++)
                            {
                                for (int k = 0; k < config.AnticipationReels[j].Length; k++)
                                {
                                    var sound = sounds.GetAnticipatorSound(config.AnticipationReels[j][k], j);
                                    if (sound != null)
                                    {
                                        sound.Stop();
                                    }
                                }
                            }
                        }));

            sequenceActions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));

            sequenceActions.Add(
                    new FuncIntervalAction(() =>
                    {
                        // Unsubscribes the handler added at the start, so later spins do not play
                        // stop sounds through it.
                        engine.ReelDirectionChange -= playstop;
                    }));

            return new SequenceInterval(sequenceActions);
        }
    }
}
