/*
 * Shows the free-spins end popup as a task that takes a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers
{
    public interface IFreeSpinsEndController
    {
        Task ShowPopupAsync(CancellationToken token);
    }
}
