/*
 * Adapts the stacked-icon controller to the worker interface. Running the worker shows the stacked
 * icon for the current response, using the given token.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot282.StackedIcons.Workers
{
    class Slot282StackedIconsWorker : IWorker
    {
        private readonly Slot282StackedIconController _stackedIconController;

        public Slot282StackedIconsWorker(Slot282StackedIconController stackedIconController)
        {
            _stackedIconController = stackedIconController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            return _stackedIconController.ShowAsync(token);
        }
    }
}
