/*
 * Lobby item data holding an integer group id and an optional FaceLiftGroupModel, which stays null
 * when omitted.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels
{
	public class FaceLiftInlineGroupModel : LobbyItemModel
	{
		public int GroupId { get; }
		public FaceLiftGroupModel Group { get; }

		public FaceLiftInlineGroupModel(int groupId, FaceLiftGroupModel group = null)
		{
			GroupId = groupId;
			Group = group;
		}
	}
}
