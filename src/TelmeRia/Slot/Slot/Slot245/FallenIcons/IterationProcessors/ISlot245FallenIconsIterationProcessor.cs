/*
 * Processes one fallen icons iteration model in an awaitable, cancellable call.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons.IterationProcessors {
    public interface ISlot245FallenIconsIterationProcessor {
        Task ProcessAsync(Slot245FallenIconsItemModel iteration, CancellationToken token);
    }
}
