/*
 * Wraps an IIconMovementController for explosive icons: it reads, adds, moves and removes icons by
 * grid point. Icons it returns are cast to Slot260ExplosiveIconUiControl. AddIcon leaves an
 * occupied point unchanged.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Components.MovableIcons;

namespace TelmeRia.Slot.Slot.Slot260.ExplosiveIcons
{
    public class Slot260ExplosiveIconMovementController
    {
        private readonly IIconMovementController _movementController;

        public Slot260ExplosiveIconMovementController(IIconMovementController movementController)
        {
            _movementController = movementController;
        }

        public System.Collections.Generic.IList<Monosyne.Point> GetPositions()
        {
            // Returns the wrapped controller's collection directly, not a copy.
            return _movementController.ExistingPositions;
        }

        public bool TryGetIcon(Monosyne.Point position, out Slot260ExplosiveIconUiControl icon)
        {
            if (_movementController.IsExists(position))
            {
                // The cast throws InvalidCastException if the icon stored at this point is a
                // different IMovableIcon type.
                icon = (Slot260ExplosiveIconUiControl)_movementController.GetIcon(position);
                return true;
            }

            icon = null;
            return false;
        }

        public Task MoveAsync(Monosyne.Point source, Monosyne.Point target, CancellationToken token)
        {
            return _movementController.MoveAsync(source, target, token);
        }

        public void AddIcon(IMovableIcon icon, Monosyne.Point position)
        {
            if (_movementController.IsExists(position))
            {
                // The icon already at the point is kept, and the passed icon is left unregistered.
                return;
            }

            _movementController.AddIcon(icon, position);
        }

        public bool IsExists(Monosyne.Point position)
        {
            return _movementController.IsExists(position);
        }

        public void RemoveIcon(Monosyne.Point position)
        {
            _movementController.RemoveIcon(position);
        }

        public void RemoveIcons()
        {
            _movementController.RemoveIcons();
        }

        public void Dispose()
        {
            _movementController.Dispose();
        }
    }
}
