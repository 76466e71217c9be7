/*
 * Worker step that hands the showing of positioned items, which includes expanded icons, to
 * Slot280PositionedItemController.ShowAsync.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot280.Frame;

namespace TelmeRia.Slot.Slot.Slot288.ExpandedIcons.Workers
{
    public class Slot288ExpandedIconWorker : IWorker
    {
        private readonly Slot280PositionedItemController _positionedItemController;

        public Slot288ExpandedIconWorker(Slot280PositionedItemController positionedItemController)
        {
            _positionedItemController = positionedItemController;
        }

        public Task DoWorkAsync(CancellationToken token) => _positionedItemController.ShowAsync(token);
    }
}
