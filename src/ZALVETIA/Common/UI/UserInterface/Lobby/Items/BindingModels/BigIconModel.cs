/*
 * Lobby item data that pairs one slot machine model with its overlay controller, both fixed at
 * construction and read-only.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels
{
	public class BigIconModel : LobbyItemModel
	{
		public BigIconModel(SlotModel machine, Model.Rooms.OverlayControllers.IOverlayController overlayController)
		{
			Machine = machine;
			OverlayController = overlayController;
		}

		public SlotModel Machine { get; }

		public Model.Rooms.OverlayControllers.IOverlayController OverlayController { get; }
	}
}
