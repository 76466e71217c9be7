/*
 * Contract for showing the respins end popup for a won amount, awaitable and cancellable.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.RespinsSlot.End.Controllers
{
    public interface IReSpinsEndController
    {
        Task ShowPopupAsync(double winAmount, CancellationToken token);
    }
}
