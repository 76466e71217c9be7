/*
 * Sends the free-spin start message itself and waits for the awaiter before continuing the base
 * flow. It also lets the start-of-free-spins check run when no previous response exists.
 */
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.Slot231;
using TelmeRia.Shared.Slot.SlotEventSenders;
using Slots.Common.Utils;
using ReelNetAPI = TelmeRia.Core.ReelNetAPI;
using ReelNetApiFreeSpinMode = TelmeRia.Core.ReelNetAPI.FreeSpinMode;

namespace TelmeRia.Slot.Slot.Slot231
{
    internal class Slot231PopupEventSenderComponent : PopupEventSenderComponent
    {
        protected override async void OnStartFreeSpinPopup(Core.ReelNetAPI.SpinResponse current,
            Core.ReelNetAPI.SpinResponse previous)
        {
            var awaiter = new Awaiter();
            // The reference taken before sending holds the task open.
            // ProcessAfterStartFreeSpinPopupClosed runs only once the task completes.
            awaiter.AddRef();
            var totalFreeSpinsCount = current.FreeSpins.Count;
            MachineEnvironment.EventAggregator.SendMessage(new Start(awaiter, 0, totalFreeSpinsCount,
                totalFreeSpinsCount, current.freeSpinModeId));
            await awaiter.Task;
            ProcessAfterStartFreeSpinPopupClosed();
        }

        protected override bool IsStartFreeSpins(Core.ReelNetAPI.SpinResponse current, Core.ReelNetAPI.SpinResponse previous)
        {
            // A new empty response replaces a null previous one, so the base check always receives
            // an object.
            return base.IsStartFreeSpins(current, previous ?? new Core.ReelNetAPI.SpinResponse());
        }
    }
}
