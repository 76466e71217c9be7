/*
 * Lobby item whose content is an arbitrary scene node, settable at any time.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels
{
	using Monosyne.Scene.V3;

	public class LobbyHolderModel : LobbyItemModel
	{
		public AbstractNode Content { get; set; }
	}
}
