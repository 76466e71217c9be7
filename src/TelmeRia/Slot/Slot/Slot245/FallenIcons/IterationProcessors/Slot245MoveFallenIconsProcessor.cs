/*
 * Moves every fallen icon from its source to its target position at the same time, and completes
 * when all moves finish.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Components.MovableIcons;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons.IterationProcessors
{
    public class Slot245MoveFallenIconsProcessor : ISlot245FallenIconsIterationProcessor
    {
        private readonly IIconMovementController _movementController;

        public Slot245MoveFallenIconsProcessor(IIconMovementController movementController)
        {
            _movementController = movementController;
        }

        public Task ProcessAsync(Slot245FallenIconsItemModel iteration, CancellationToken token)
        {
            // Moves are started from the largest target Y down, for example Y 2 before Y 0, but
            // they run concurrently. With no moved icons WhenAll completes immediately.
            return Task.WhenAll(iteration.FallenIcons.MovedIcons.OrderByDescending(i => i.Target.Y)
                .Select(i => _movementController.MoveAsync(i.Source, i.Target, token)));
        }
    }
}
