/*
 * Adds a cancellable, awaitable jackpot win popup call to the shared popup controller contract.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot242.Popups;

namespace TelmeRia.Slot.Slot.Slot262.Popups
{
    internal interface ISlot262PopupController : ISlot242PopupController
    {
        Task ShowJackpotPopupAsync(long amount, string state, int multiplier, CancellationToken token);
    }
}
