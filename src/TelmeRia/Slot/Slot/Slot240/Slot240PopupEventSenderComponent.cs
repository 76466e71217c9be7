/*
 * Shows the free-spins start popup and, when free spins were already running, follows it with a
 * FreeSpinAdded event before the flow moves on. Each step waits on its own awaiter's task, so the
 * popup, the added-spins event and ProcessAfterStartFreeSpinPopupClosed run strictly in that
 * order.
 */
using System.Threading.Tasks;
using Slots.Common;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotEventSenders;

namespace TelmeRia.Slot.Slot.Slot240;

internal class Slot240PopupEventSenderComponent : PopupEventSenderComponent
{
    protected override async void OnStartFreeSpinPopup(SpinResponse current, SpinResponse previous)
    {
        var popupAwaiter = new Awaiter();
        popupAwaiter.AddRef();

        var addedFreeSpins = CalculateFreeSpinsQuantity(current, previous);
        // A null previous response counts as zero running free spins, which also skips the
        // FreeSpinAdded step below.
        var previousFreeSpinsCount = previous?.CurrentFreeSpins ?? 0;

        SendFreeSpinsStartEvent(popupAwaiter, previousFreeSpinsCount, current.TotalFreeSpins, addedFreeSpins,
            current.freeSpinModeId);
        await popupAwaiter.Task;

        if (previousFreeSpinsCount != 0)
            await SendFreeSpinAddedAsync();

        ProcessAfterStartFreeSpinPopupClosed();
    }

    private Task SendFreeSpinAddedAsync()
    {
        var awaiter = new Awaiter();
        awaiter.AddRef();
        MachineEnvironment.EventAggregator.SendMessage(new Slot240Events.FreeSpinAdded(awaiter));
        return awaiter.Task;
    }
}
