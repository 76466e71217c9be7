/*
 * Adapts the walking icons controller to IWorker, so running the worker moves the icons.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Shared.Slot.WalkingIcons
{
    /// <summary>
    /// Moves the walking icons to their new places.
    /// </summary>
    public class MoveWalkingIconsWorker : IWorker
    {
        private readonly IWalkingIconsController _iconsController;

        public MoveWalkingIconsWorker(IWalkingIconsController iconsController)
        {
            _iconsController = iconsController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            // The controller's task is returned as is, so the worker finishes, faults or is
            // cancelled along with it.
            return _iconsController.MoveIconsAsync(token);
        }
    }
}
