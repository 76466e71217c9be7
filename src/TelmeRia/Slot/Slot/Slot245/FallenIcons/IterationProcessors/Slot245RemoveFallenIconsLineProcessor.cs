/*
 * Clears every icon an iteration removed. It drops the icon from the movement controller and
 * writes the config's empty icon id into the matching reel engine.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons.IterationProcessors
{
    public class Slot245RemoveFallenIconsLineProcessor : ISlot245FallenIconsIterationProcessor
    {
        private readonly IIconMovementController _movementController;
        private readonly IMultiReelEngine _reelEngine;
        private readonly ISlot245FallenIconsConfig _config;

        public Slot245RemoveFallenIconsLineProcessor(IIconMovementController movementController, IMultiReelEngine reelEngine, ISlot245FallenIconsConfig config)
        {
            _movementController = movementController;
            _reelEngine = reelEngine;
            _config = config;
        }

        public Task ProcessAsync(Slot245FallenIconsItemModel iteration, CancellationToken token)
        {
            if (iteration.FallenIcons.HasRemovedIcons)
            {
                foreach (var removed in iteration.FallenIcons.RemovedIcons)
                {
                    // The icon is fetched before removal so its CurrentPosition is still available
                    // for both updates.
                    var icon = _movementController.GetIcon(removed.AsPoint());
                    _movementController.RemoveIcon(icon.CurrentPosition);
                    // Grid row Y maps to reel engine Y + 1, the same offset the sync processor
                    // uses; only row 0 of that engine at column X is set to empty.
                    _reelEngine.ReelEngines[icon.CurrentPosition.Y + 1].SetIconId(icon.CurrentPosition.X, 0, _config.EmptyIconId);
                }
            }

            return Task.CompletedTask;
        }
    }
}
