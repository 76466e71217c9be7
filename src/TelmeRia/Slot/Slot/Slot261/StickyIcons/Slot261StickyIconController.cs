/*
 * Owns one sticky icon at a fixed reel position and runs its transitions. The constructor
 * registers the icon with the movement controller at that position, and Dispose removes it from
 * there. TransitInAsync starts the transition animation, replaces the reel icon under it with the
 * empty icon id, and completes when TransitedIn fires or the token cancels. TransitOutAsync waits
 * for TransitedOut and then adds a wild icon, with its flag set to true, as an overlapping icon at
 * the same position.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineTools;
using Monosyne;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot261.StickyIcons
{
    public class Slot261StickyIconController : IDisposable
    {
        public Point Position { get; }

        private readonly IReelEngine _reelEngine;
        private readonly Slot261StickyIcon _icon;
        private readonly IIconMovementController _movementController;
        private readonly ReelEngineOverlappingIconsController _overlappingIconsController;
        private readonly int _emptyIconId;
        private readonly int _wildId;

        public Slot261StickyIconController(IReelEngine reelEngine,
            Slot261StickyIcon icon,
            IIconMovementController movementController,
            ReelEngineOverlappingIconsController overlappingIconsController,
            Point position,
            int emptyIconId,
            int wildId)
        {
            _reelEngine = reelEngine;
            _icon = icon;
            _movementController = movementController;
            _overlappingIconsController = overlappingIconsController;
            Position = position;
            _emptyIconId = emptyIconId;
            _wildId = wildId;
            _movementController.AddIcon(_icon, Position);
        }

        public Task TransitInAsync(System.Threading.CancellationToken token)
        {
            _icon.ToTransition();
            // The reel cell is set to the empty id at once, while the animation plays, not after
            // it ends.
            _reelEngine.SetIconId(Position.X, Position.Y, _emptyIconId);
            return TaskHelpers.FromEvent(e => _icon.TransitedIn += e, e => _icon.TransitedIn -= e, token);
        }

        public void ToIdle()
        {
            _icon.ToIdle();
        }

        public async Task TransitOutAsync(System.Threading.CancellationToken token)
        {
            _icon.ToTransitionOut();
            await TaskHelpers.FromEvent(e => _icon.TransitedOut += e, e => _icon.TransitedOut -= e, token);
            // The wild is added only after TransitedOut has fired.
            _overlappingIconsController.Add(new IconIndex(Position.X, Position.Y, _wildId, true));
        }

        public void Dispose()
        {
            _movementController.RemoveIcon(Position);
        }
    }
}
