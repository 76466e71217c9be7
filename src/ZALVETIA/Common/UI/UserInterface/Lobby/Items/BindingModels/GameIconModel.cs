/*
 * Lobby item data carrying two slot machine models side by side, each fixed at construction and
 * read-only.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels
{
	public class GameIconModel : LobbyItemModel
	{
		public GameIconModel(SlotModel machine1, SlotModel machine2)
		{
			Machine1 = machine1;
			Machine2 = machine2;
		}

		public SlotModel Machine1 { get; }

		public SlotModel Machine2 { get; }
	}
}
