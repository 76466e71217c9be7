/*
 * Clears the overlapping-icon controller each time the reel engine raises SlotsAccelerated. The
 * handler is attached in Initialize and detached in Unsubscribe, so the component reacts only
 * between those two calls.
 */
using TelmeRia.Core;
using TelmeRia.Shared.Slot.ReelEngineTools;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot261
{
    public class Slot261ClearOverlappingIconsComponent : SlotComponent
    {
        private readonly IReelEngine _reelEngine;
        private readonly ReelEngineOverlappingIconsController _overlappingIconsController;

        public Slot261ClearOverlappingIconsComponent(IReelEngine reelEngine, ReelEngineOverlappingIconsController overlappingIconsController)
        {
            _reelEngine = reelEngine;
            _overlappingIconsController = overlappingIconsController;
        }

        public override void Initialize()
        {
            base.Initialize();
            // If Initialize ran twice without Unsubscribe in between, the handler would be
            // attached twice and each acceleration would call Clear twice.
            _reelEngine.SlotsAccelerated += OnSlotsAccelerated;
        }

        private void OnSlotsAccelerated()
        {
            _overlappingIconsController.Clear();
        }

        public override void Unsubscribe()
        {
            // Detaches before base.Unsubscribe, the reverse of Initialize, where the base call
            // runs first.
            _reelEngine.SlotsAccelerated -= OnSlotsAccelerated;
            base.Unsubscribe();
        }
    }
}
