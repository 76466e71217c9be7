/*
 * Contract for showing the respins start popup asynchronously with cancellation.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.RespinsSlot.Start.Controllers
{
    public interface IReSpinsStartController
    {
        Task ShowPopupAsync(CancellationToken token);
    }
}
