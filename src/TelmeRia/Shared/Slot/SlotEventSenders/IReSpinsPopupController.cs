/*
 * Contract for showing the respins start and end popups, each awaitable and cancellable through a
 * token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.SlotEventSenders
{
    public interface IReSpinsPopupController
    {
        Task ShowStartPopupAsync(CancellationToken token);
        Task ShowEndPopupAsync(CancellationToken token);
    }
}
