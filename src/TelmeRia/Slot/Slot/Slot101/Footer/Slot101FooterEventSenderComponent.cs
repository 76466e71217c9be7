/*
 * Footer event sender that holds back the decelerate message while symbol id 14 or 15 is in view,
 * and the win message while any progressive state has checkpoints.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.SlotEventSenders;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot101.Footer
{
    internal class Slot101FooterEventSenderComponent : FooterEventSenderComponent
    {
        protected override void SendDecelerateMessage()
        {
            var spinResult = MachineEnvironment.ResponseWrapper.SpinResult;
            // A null spin result goes on to the base decelerate message.
            if (spinResult != null && spinResult.viewReels.Any(reel => reel.Contains(14) || reel.Contains(15)))
                return;
            
            base.SendDecelerateMessage();
        }

        protected override void SendWinMessage(SpinResponse current, SpinResponse previous)
        {
            // A null ProgressiveStates also goes on to send the win. The base SendWinMessage is
            // not called.
            if (current.ProgressiveStates is { } states && states.Any(t => t.checkpoints != null))
                return;

            MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.Win(current.WinAmount, current.FreeSpinsAmount));
        }
    }
}
