/*
 * Creates a bat item control and places it at a given position in the slot area, handing it to the
 * movable item controller. It returns the control so the caller can work with it later.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Dracula
{
	public class Slot276StickyBatController
	{
		private readonly SlotUiControlFactory _controlFactory;

		private readonly Movable.ISlotAreaItemMovableController<Slot276BatItemUiControl> _slotAreaItemMovableController;

		public Slot276StickyBatController(SlotUiControlFactory controlFactory, Movable.ISlotAreaItemMovableController<Slot276BatItemUiControl> slotAreaItemMovableController)
		{
			_controlFactory = controlFactory;
			_slotAreaItemMovableController = slotAreaItemMovableController;
		}

		public async Task<Slot276BatItemUiControl> StickAsync(Vector2D position, CancellationToken token)
		{
			// A new control is created and initialized on every call, and the token can cancel
			// creation.
			var createAndInitializeAsync = await _controlFactory.CreateAndInitializeAsync<Slot276BatItemUiControl>(token);

			// The item is registered with the movable controller at the given position before it
			// is returned.
			_slotAreaItemMovableController.AddItem(createAndInitializeAsync, position);
			return createAndInitializeAsync;
		}
	}
}
