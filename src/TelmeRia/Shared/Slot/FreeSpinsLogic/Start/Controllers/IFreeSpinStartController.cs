/*
 * Shows the free-spins start popup as a task that takes a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers
{
    public interface IFreeSpinStartController
    {
        Task ShowPopupAsync(CancellationToken token);
    }
}
