/*
 * Contract for showing the respins info popup asynchronously with cancellation.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.RespinsSlot.Info.Controllers
{
    public interface IReSpinsInfoController
    {
        Task ShowPopupAsync(CancellationToken token);
    }
}
