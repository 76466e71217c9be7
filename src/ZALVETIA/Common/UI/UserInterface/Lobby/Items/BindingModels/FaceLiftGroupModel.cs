/*
 * Lobby item data holding one slot machine model and an overlay controller, both set once in the
 * constructor and read-only afterwards.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels
{
	public class FaceLiftGroupModel : LobbyItemModel
	{
		public FaceLiftGroupModel(SlotModel machine, Model.Rooms.OverlayControllers.IOverlayController overlayController)
		{
			Machine = machine;
			OverlayController = overlayController;
		}

		public SlotModel Machine { get; }

		public Model.Rooms.OverlayControllers.IOverlayController OverlayController { get; }
	}
}
