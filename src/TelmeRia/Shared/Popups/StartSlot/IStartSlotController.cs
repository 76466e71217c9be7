/*
 * Shows the start-slot popup as a task that takes a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Popups.StartSlot
{
    public interface IStartSlotController
    {
        Task ShowPopupAsync(CancellationToken token);
    }
}
