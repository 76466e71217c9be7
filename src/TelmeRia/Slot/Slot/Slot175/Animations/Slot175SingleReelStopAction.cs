/*
 * Stops one slot 175 reel, passing a fixed anticipation icon id to the anticipator and using its
 * own deceleration when the reel is accelerated. Build lays the stop out as one sequence: an
 * optional anticipator start and sound, then an optional acceleration sound and velocity change,
 * the stop delay and the reel stop with the given icons. When anticipating, the sequence ends with
 * a wait for the reel to stop followed by the anticipator stop.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Slot.Slot144;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot175.Animations
{
    internal class Slot175SingleReelStopAction : SingleReelStopAction
    {
        /// <summary>
        /// Passed to the anticipator start and stop as the index; both stop actions in these files
        /// pass the free-spin icon id.
        /// </summary>
        private readonly int _anticipationIconId;

        /// <summary>
        /// Target velocity handed to Slot175ChangeVelocityForReelAction when acceleration is
        /// requested.
        /// </summary>
        private readonly Vector2D _decelerationVelocity = new Vector2D(0, 12);
        
        public Slot175SingleReelStopAction(
            ReelEngine engine,
            int reelId,
            IList<int> iconsOnReel,
            int stopDelay,
            bool showAnticipation,
            IAnticipationConfig config,
            bool accelerateReel,
            IReelSoundModel sounds,
            IReelAnimationActivator anticipatorActivator,
            int anticipationIconId)
            : base(engine, reelId, iconsOnReel, stopDelay, showAnticipation, config, accelerateReel, sounds, anticipatorActivator)
        {
            _anticipationIconId = anticipationIconId;
        }
        
        protected override AbstractIntervalAction Build()
        {
            var intervals = new List<AbstractIntervalAction>();

            if (_showAnticipation)
            {
                intervals.AddRange(ShowAnticipator(_anticipationIconId));
            }

            if (_accelerateReel)
            {
                intervals.Add(new PlaySoundAction(_sounds.GetReelAccelerationSound()));
                intervals.Add(GetChangeVelocityFromReelAction());
            }

            intervals.Add(new DelayAction(_stopDelay));
            intervals.Add(new ReelStopAction(_engine, _reelId, _iconsOnReel));

            // The anticipator is stopped only after WaitForReelStop, so it stays visible until the
            // reel has landed.
            if (_showAnticipation)
            {
                intervals.Add(new WaitForReelStop(_engine, _reelId));
                intervals.AddRange(StopAnticipator(_anticipationIconId));
            }

            return new SequenceInterval(intervals);
        }
        
        protected override AbstractIntervalAction GetChangeVelocityFromReelAction()
        {
            return new Slot175ChangeVelocityForReelAction(_engine, _reelId, _decelerationVelocity, _config.AcceleratedDuration);
        }
        
        protected override IEnumerable<AbstractIntervalAction> ShowAnticipator(int index)
        {
            return new List<AbstractIntervalAction>
            {
                new FuncIntervalAction(()=>
                {
                    // Engine index 0 is always used; with a null activator the start is skipped
                    // but the anticipator sound still plays.
                    _anticipatorActivator?.Start(_reelId, 0, index);
                }, true),
                new PlaySoundAction(_sounds.GetAnticipatorSound(_reelId, index)),
            };
        }
        
        protected virtual IEnumerable<AbstractIntervalAction> StopAnticipator(int index)
        {
            return new List<AbstractIntervalAction>
            {
                new FuncIntervalAction(()=>
                {
                    _anticipatorActivator?.Stop(_reelId, 0, index);
                }, true)
            };
        }
    }
}
