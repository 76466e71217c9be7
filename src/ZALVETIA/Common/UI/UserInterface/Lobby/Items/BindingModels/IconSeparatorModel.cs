/*
 * Lobby item with no data of its own; only its type and the base Role of 0 describe it.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels
{
	public class IconSeparatorModel : LobbyItemModel
	{
	}
}
