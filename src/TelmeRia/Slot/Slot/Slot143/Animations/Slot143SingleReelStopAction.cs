/*
 * Builds the stop sequence for a single reel: wait its delay, stop it on its icons, then either
 * start anticipation on the next reel or return to normal spin speed. On the anticipation branch,
 * current anticipators are hidden and the acceleration sound is stopped, then for each
 * anticipation icon whose configured reels include the next anticipated reel, the anticipators are
 * shown while the acceleration sound restarts and the speed rises to the anticipated value. All
 * steps run as one series, so each step waits for the previous one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Actions.Stop;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot143.Animations
{
    internal class Slot143SingleReelStopAction : SequentialAnticipatedSingleReelStopActionWithLandingAnimation
    {
        public Slot143SingleReelStopAction(IReelEngine engine, int reelId, IEnumerable<int> iconsOnReel, int stopDelay, bool showAnticipation, ISpinConfig spinConfig, IAnticipationConfig config,
            bool accelerateReel,
            IReelSoundModel sounds, IReelAnimationActivator anticipatorActivators,
            bool needStartAnticipatorOnNextReel, bool currentReelHasAnticipatedIcon, bool nextReelHasAnticipatedIcon,
            bool prevReelWasAnticipated)
 :
            base(engine, reelId, iconsOnReel, stopDelay, spinConfig, config,
                sounds, anticipatorActivators, needStartAnticipatorOnNextReel, nextReelHasAnticipatedIcon, prevReelWasAnticipated)
        {
        }

        protected override AbstractIntervalAction Build()
        {
            var actions = new List<AbstractIntervalAction>();
            var delayAction = new DelayAction(_stopDelay);
            actions.Add(delayAction);
            var stopAction = new ReelStopAction(_engine, _reelId, _iconsOnReel);
            actions.Add(stopAction);

            if (_needStartAnticipatorOnNextReel)
            {
                // Hides the current anticipators and stops the acceleration sound before any new
                // anticipation starts.
                actions.Add(GetHideAnticipatorsAction());
                var anticipationAction = new StopSoundAction(_sounds.GetReelAccelerationSound());
                actions.Add(anticipationAction);
                var delayAnticipatingActions = new List<AbstractIntervalAction>();
                // There is one pass per anticipation icon, and i picks both the AnticipationReels
                // list to check and the anticipator that ShowAnticipator shows.
                for (int i = 0; i < _config.AnticipationIcons.Length; i++)
                {
                    var nextReelInd = GetAnticipatedReelIndex();
                    
                    // A negative reel index, or a reel outside this icon's configured list, skips
                    // this icon.
                    if ((nextReelInd >= 0) && _config.AnticipationReels[i].Contains(nextReelInd))
                    {
                        delayAnticipatingActions.AddRange(ShowAnticipator(i, nextReelInd));
                        var velocity = new Vector2D(0, _config.AnticipatedSpinSpeed);
                        // Changes the speed to (0, AnticipatedSpinSpeed) over AcceleratedDuration
                        // while the acceleration sound plays.
                        var changeVelocityAction = GetChangeVelocityFromReelAction(_engine, _reelId, velocity, _config.AcceleratedDuration);
                        var soundWithVelocityAction = new ParallelInterval(new PlaySoundAction(_sounds.GetReelAccelerationSound()), changeVelocityAction);
                        // The anticipator list accumulates across icons, so each matching icon's
                        // parallel action also contains the anticipators added for earlier
                        // matches.
                        actions.Add(new ParallelInterval(new ParallelInterval(delayAnticipatingActions), soundWithVelocityAction));
                    }
                }

            }
            else
            {
                // Anticipators are hidden here only when the previous reel was anticipated.
                if (_prevReelWasAnticipated)
                {
                    actions.Add(GetHideAnticipatorsAction());
                }

                var velocity = new Vector2D(0, _spinConfig.SpinSpeed);
                var stopSoundAction = new StopSoundAction(_sounds.GetReelAccelerationSound());
                actions.Add(stopSoundAction);
                // Without anticipation, the speed returns to the normal spin speed with zero
                // duration.
                AbstractIntervalAction changeVelocityFromReelAction = GetChangeVelocityFromReelAction(_engine, _reelId, velocity, 0);
                actions.Add(changeVelocityFromReelAction);
            }

            return new SeriesAction(actions);
        }
    }
}
