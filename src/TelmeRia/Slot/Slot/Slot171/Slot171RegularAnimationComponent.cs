/*
 * Adds a one-time pause before win-line animations on the first spin after a bonus. Once Subscribe
 * has registered the component with the event aggregator, a bonus finished or cancelled event sets
 * a flag. The next regular or autospin line animation then gets an empty interval of
 * NewLevelAnimationDelay placed in front of it, and the flag is cleared. Every other call gets a
 * zero-length empty interval in front instead.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot129.NonAnticipator;
using Monosyne;
using Monosyne.Actions.Interval;
using Slots.Common;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot171
{
    internal class Slot171RegularAnimationComponent : NonAnticipatorRegularSpinAnimationComponent,
        IListener<SlotEvents.BonusFinished>,
        IListener<SlotEvents.BonusCanceled>
    {
        /// <summary>
        /// Either bonus event sets this flag and GetAnimationDelay clears it, so only one line
        /// animation per bonus is delayed.
        /// </summary>
        private bool _isBonus;
        
        public Slot171RegularAnimationComponent(IList<ILandingAnimator> landingAnimators)
            : base(landingAnimators)
        {
        }

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            // Removed before the base unsubscribe, the reverse of the order in Subscribe.
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            return new SequenceInterval(GetAnimationDelay(), base.CreateLineAnimation(response, soundModelFactory));
        }

        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            return new SequenceInterval(GetAnimationDelay(), base.CreateAutoSpinsLineAnimation(response, soundModelFactory));
        }
        
        /// <summary>
        /// Reading the flag also resets it, so a second call without a new bonus event returns the
        /// zero-length interval.
        /// </summary>
        private AbstractIntervalAction GetAnimationDelay()
        {
            if (!_isBonus)
            {
                return new EmptyIntervalAction();
            }

            _isBonus = false;
            return new EmptyIntervalAction(Slot171Constants.NewLevelAnimationDelay);
        }


        public void Handle(SlotEvents.BonusFinished message)
        {
            _isBonus = true;
        }

        public void Handle(SlotEvents.BonusCanceled message)
        {
            _isBonus = true;
        }
    }
}
