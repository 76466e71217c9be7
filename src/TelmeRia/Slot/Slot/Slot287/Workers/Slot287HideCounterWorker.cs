/*
 * Worker that asks the sticky processor to stick the icons and returns that task, wrapped with
 * WithCancellation on the worker's token. It does the same work as the stick icons worker.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot287.Workers;

internal class Slot287HideCounterWorker : IWorker
{
    private readonly ISlot242StickyProcessor _stickyProcessor;

    public Slot287HideCounterWorker(ISlot242StickyProcessor stickyProcessor)
    {
        _stickyProcessor = stickyProcessor;
    }

    public Task DoWorkAsync(CancellationToken token)
    {
        return _stickyProcessor.StickIconsAsync().WithCancellation(token);
    }
}
