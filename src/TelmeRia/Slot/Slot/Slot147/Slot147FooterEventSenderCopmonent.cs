/*
 * Replaces the base footer's win-message step: each spin response is checked with Slot147Helper,
 * and the Win message is sent through the event aggregator only when no jackpot is found.
 */
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using ReelsEngine.ConfigParsing;
using TelmeRia.Slot.Components;
using TelmeRia.Core;
using Monosyne.Ext;
using TelmeRia.Slot.Actions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Components;
using Monosyne.Scene.V3;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Shared.Slot.Events;
using Slots.Common;
using Monosyne.Events;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Core.ReelNetAPI.Victory;
using Slots.Common.Log;
namespace TelmeRia.Slot.Slot.Slot147
{
    /// <summary>
    /// On a jackpot this sends no footer Win message.
    /// </summary>
    internal class Slot147FooterEventSenderCopmonent : FooterEventSenderComponent
    {
        protected override void SendWinMessage(SpinResponse current, SpinResponse previous)
        {
            // A jackpot means progressive state 4 holds a COLLECT_TOTAL_BET_MULTIPLIER_PRIZE
            // checkpoint. A response with null ProgressiveStates counts as no jackpot.
            if (!Slot147Helper.IsJackpotReceived(current))
            {
                // The amounts are not checked, so a spin that wins nothing still sends Win with a
                // zero amount.
                MachineEnvironment.EventAggregator.SendMessageAsync(new Win(current.WinAmount, current.FreeSpinsAmount));
            }
        }
    }
}
