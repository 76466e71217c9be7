/*
 * Adjusts footer messages for this slot. The decelerate message is withheld when any visible reel
 * shows icon 14 or 15 or a random multiplier paid out. The win message is withheld when a random
 * multiplier paid out or when any progressive state has checkpoints.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.SlotEventSenders;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot113
{
    internal class Slot113FooterEventSenderComponent : FooterEventSenderComponent
    {
        protected override void SendDecelerateMessage()
        {
            if (SpinResult != null && SpinResult.viewReels.Any(reel => reel.Contains(14) || reel.Contains(15) || Slot113Helper.IsRandomMultiplierReceived(SpinResult)))
            {
                return;
            }

            base.SendDecelerateMessage();
        }

        protected override void SendWinMessage(SpinResponse current, SpinResponse previous)
        {
            if (Slot113Helper.IsRandomMultiplierReceived(current))
            {
                return;
            }

            var states = current.ProgressiveStates;
            if (states != null)
            {
                if (states.Any(t => t.checkpoints != null))
                {
                    return;
                }
            }

            // Sends the win amount and free spins count directly, without calling the base
            // SendWinMessage.
            MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.Win(current.WinAmount, current.FreeSpinsAmount));
        }
    }
}
