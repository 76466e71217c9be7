/*
 * Builds sticky icon controllers. Each call asynchronously creates and initializes a new sticky
 * icon scene control, then wraps it with the shared reel engine, movement and overlapping icon
 * controllers and the configured empty and wild icon ids. The ids default to 0 and 2 when not
 * supplied. Because the controller constructor registers the icon with the movement controller,
 * each successful call adds an icon at the given position.
 */
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.ReelEngineTools;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot261.StickyIcons
{
    public class Slot261StickyIconControllerFactory
    {
        private readonly IReelEngine _reelEngine;
        private readonly SlotUiControlFactory _controlFactory;
        private readonly IIconMovementController _movementController;
        private readonly ReelEngineOverlappingIconsController _overlappingIconsController;
        private readonly int _emptyIconId;
        private readonly int _wildIconId;

        public Slot261StickyIconControllerFactory(IReelEngine reelEngine, SlotUiControlFactory controlFactory,
            IIconMovementController movementController,
            ReelEngineOverlappingIconsController overlappingIconsController,
            int emptyIconId = 0,
            int wildIconId = 2)
        {
            _reelEngine = reelEngine;
            _controlFactory = controlFactory;
            _movementController = movementController;
            _overlappingIconsController = overlappingIconsController;
            _emptyIconId = emptyIconId;
            _wildIconId = wildIconId;
        }

        public async Task<Slot261StickyIconController> CreateAsync(Point position, System.Threading.CancellationToken token)
        {
            var icon = await _controlFactory.CreateAndInitializeAsync<Slot261StickyIcon>(token);
            return new Slot261StickyIconController(_reelEngine, icon, _movementController, _overlappingIconsController, position, _emptyIconId, _wildIconId);
        }
    }
}
