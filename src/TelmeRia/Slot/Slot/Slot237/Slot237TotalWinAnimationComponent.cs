/*
 * Extends the total-win animation to also listen for ProgressiveBonusCompleted and animate the
 * footer digits up to the free-spin count in that message's start response. Subscribe adds this
 * listener after the base subscriptions, and Unsubscribe removes it before the base ones, in
 * reverse order.
 */
using System;
using TelmeRia.Slot.SlotCommon;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using Slots.Common;
using TelmeRia.Slot.Footer;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot237
{
    internal class Slot237TotalWinAnimationComponent : TotalWinAnimationComponent,
        IListener<ProgressiveBonusCompleted>
    {

        public Slot237TotalWinAnimationComponent(FooterComponent footerComponent) 
            : base(footerComponent)
        {
        }

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        /// <summary>
        /// The free-spin amount may arrive fractional; it is rounded half away from zero, so 2.5
        /// becomes 3, before animating the total.
        /// </summary>
        public void Handle(ProgressiveBonusCompleted message)
        {
            var freeSpinsCount = Math.Round(message.StartGame.lastSpinResult.freeSpinsAmount, MidpointRounding.AwayFromZero);
            // The rounded double is cast to long and stored in FreeSpinsAmount, so the animation
            // below gets a whole count.
            FreeSpinsAmount = (long)freeSpinsCount;
            StartDigitAnimation(FreeSpinsAmount);
        }
    }
}
