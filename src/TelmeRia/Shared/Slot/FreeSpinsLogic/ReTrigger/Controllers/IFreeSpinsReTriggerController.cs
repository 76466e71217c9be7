/*
 * Shows the free-spins retrigger popup as a task that takes a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Controllers
{
    public interface IFreeSpinsReTriggerController
    {
        Task ShowPopupAsync(CancellationToken token);
    }
}
