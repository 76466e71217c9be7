/*
 * Builds one sequential action plan that stops the reels one by one and drives anticipation for
 * each configured anticipation icon. The plan is assembled up front while walking the reels in
 * order. Per-anticipator counters track how many of its reels were processed and how many showed
 * the icon. Reaching one icon short of a win speeds up the later reels. Once a win becomes
 * impossible, the anticipator is abandoned and its effects are stopped. A reel-direction handler
 * is subscribed at the start of the plan and unsubscribed at the end to replay the reel stop
 * sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.Actions;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot105
{
    static class TexasOilActionPlans
    {
        public static AbstractIntervalAction AnticipationSpinStop(
            ReelEngine engine, 
            List<List<int>> viewReels, 
            IAnticipationConfig config,
            ISpinConfig spinConfig,
            IList<IReelAnimationActivator> anticipatorActivators,
            IReelSoundModel sounds)
        {
            // Indexed by anticipator: reels of its list seen so far, reels among them that showed
            // its icon, and whether it was abandoned and is ignored from then on.
            int[] reelsWereCounted = new int[config.AnticipationIcons.Length];
            int[] iconsCountInAntReels = new int[config.AnticipationIcons.Length];
            bool[] anticipatorGaveUp = new bool[config.AnticipationIcons.Length];

            // Set while building once any reel gets the extended anticipation delay. The lazy
            // action below reads it only when it runs, which is after the whole plan has been
            // built.
            bool lockReelAccelerationSound = false;
            
            // Lets make the list of cycles, which should be executed sequentially
            var actions = new List<AbstractIntervalAction>();
            Vector2D velocity = new Vector2D(0, config.AnticipatedSpinSpeed);
            // Stop before Play makes every reel direction change restart the stop sound instead of
            // leaving an earlier play running.
            Action<int> playstop = obj =>
            {
                var iSoundPlayerWrapper = sounds.GetStopReelSound();
                if (iSoundPlayerWrapper != null)
                {
                    iSoundPlayerWrapper.Stop();
                    iSoundPlayerWrapper.Play();
                }
            };
            actions.Add(new FuncIntervalAction(() => engine.ReelDirectionChange += playstop, true));
            for (int reelIndex = 0; reelIndex < viewReels.Count; reelIndex++)
            {
                int closureReel = reelIndex;
                // Remembers where this reel's pre-stop delay sits, so an anticipator can later
                // swap it for the longer anticipation delay.
                int SequensStopsDelay = actions.Count;
                actions.Add(ActionPlans.Delay(spinConfig.SpinStopDelay));
                actions.Add(
                    new FuncIntervalAction(
                        () =>
                        {
                            engine.Stop(closureReel, viewReels[closureReel]);
                        },
                        true)
                    );
                // The acceleration sequence is inserted at this index, right after this reel's
                // stop, even when an earlier anticipator has already appended actions for the same
                // reel.
                int SequensSpinStop = actions.Count;
                for (int anticipatorNum = 0; anticipatorNum < config.AnticipationIcons.Length; anticipatorNum++)
                {
                    if (!anticipatorGaveUp[anticipatorNum] && Array.IndexOf(config.AnticipationReels[anticipatorNum], reelIndex) != -1)
                    {
                        reelsWereCounted[anticipatorNum]++;

                        int closureAnticipator = anticipatorNum;

                        // The threshold is always MinIconsForWin[0], whatever the anticipator.
                        // With 3 needed and 2 icons already counted, this reel waits
                        // ContinueDurationAnticipating instead of SpinStopDelay before stopping.
                        if (iconsCountInAntReels[closureAnticipator] >= config.MinIconsForWin[0] - 1)
                        {
                            actions[SequensStopsDelay] = ActionPlans.Delay(config.ContinueDurationAnticipating);
                            lockReelAccelerationSound = true;
                        }
                        
                        // Counts as a hit only if AdditionalAnticipationIcons has an entry for
                        // this anticipator. When it is null, the null-conditional comparison is
                        // false.
                        bool additionalAntToReel = config.AdditionalAnticipationIcons?.Count() > anticipatorNum &&
                            viewReels[closureReel].Any(x => config.AdditionalAnticipationIcons[anticipatorNum].Contains(x));
                        if (viewReels[closureReel].Contains(config.AnticipationIcons[anticipatorNum]) ||
                            additionalAntToReel)
                        {
                            iconsCountInAntReels[closureAnticipator]++;
                            
                            // The second icon out of 3 needed triggers the acceleration. After
                            // this reel stops, the acceleration sound plays and every later reel
                            // changes to the anticipated speed over AcceleratedDuration.
                            if (iconsCountInAntReels[closureAnticipator] == config.MinIconsForWin[0] - 1)
                            {
                                var actionsArr = new List<AbstractIntervalAction>();
                                actionsArr.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
                                actionsArr.Add(ActionPlans.Sounds.Play(sounds.GetReelAccelerationSound()));
                                actionsArr.Add(new FuncIntervalAction(() =>
                                {
                                    for (int ind = closureReel + 1; ind < engine.ReelConfig.ReelCount; ind++)
                                    {
                                        engine.ChangeVelocity(ind, velocity,
                                            config.AcceleratedDuration);
                                    }
                                }, true));
                                actions.Insert(SequensSpinStop, new SequenceInterval(actionsArr));
                            }
                            else
                            {
                                // Other hits only wait for this reel to stop before the
                                // anticipation animation starts.
                                actions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
                            }

                            int num = anticipatorNum;
                            actions.Add(new FuncIntervalAction(() =>
                            {
                                anticipatorActivators[num].Start(closureReel,
                                    closureAnticipator,
                                    config.AnticipationIcons[closureAnticipator],
                                    config.AnticipationIcons[closureAnticipator]);
                                var playerSound = sounds.GetAnticipatorSound(closureReel, closureAnticipator);
                                if (playerSound != null)
                                {
                                    playerSound.Play();
                                }
                            }, true));
                        }
                        else if (config.AnticipationReels[anticipatorNum].Length - reelsWereCounted[anticipatorNum] + iconsCountInAntReels[closureAnticipator] < config.MinIconsForWin[0])
                        {
                            // Effects exist to undo only if at least one icon had already started
                            // an anticipation animation.
                            if (iconsCountInAntReels[closureAnticipator] != 0)
                            {
                                actions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
                                // Decided at run time: if any reel got the extended delay, the
                                // acceleration sound is left playing here.
                                actions.Add(new LazyAction(() => lockReelAccelerationSound ? new EmptyIntervalAction(0.0f) : ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound())));
                                int num = anticipatorNum;
                                bool isLose = iconsCountInAntReels[anticipatorNum] < config.MinIconsForWin[0];
                                actions.Add(new FuncIntervalAction(() =>
                                {
                                    for (int i = 0; i < config.AnticipationReels[closureAnticipator].Length; i++)
                                    {
                                        if (isLose)
                                        {
                                            anticipatorActivators[num].Stop(config.AnticipationReels[closureAnticipator][i],
                                                closureAnticipator,
                                                config.AnticipationIcons[closureAnticipator],
                                                closureAnticipator);
                                        }

                                        var soundPlayer = sounds.GetAnticipatorSound(i, closureAnticipator);
                                        if (soundPlayer != null)
                                        {
                                            soundPlayer.Stop();
                                        }
                                    }
                                }
                                ,true));
                            }
                            // Set even when nothing needed stopping, so later reels skip this
                            // anticipator entirely.
                            anticipatorGaveUp[anticipatorNum] = true;
                        }
                    }
                }
            }
            // Final cleanup runs after every reel stops: the acceleration sound is silenced and
            // the stop-sound handler is detached.
            actions.Add(ActionPlans.Spin.WaitForSlotStop(engine));
            actions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));
            actions.Add(new FuncIntervalAction(() => engine.ReelDirectionChange -= playstop, true));
            return new SequenceInterval(actions);
        }
    }
}
