/*
 * Builds inline rooms by page index and tells whether a given RoomName is inline.
 */
using ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels;
using Monosyne.Ext.Layouts.V3;
using Slots.Common.API.Model.Rooms;

namespace ZALVETIA.Common.UI.Model.Rooms
{
	public interface IInlineRoomsManager
	{
		/// <summary>
		/// Takes the page index and the layout to build into, and returns the lobby item model for
		/// that page.
		/// </summary>
		LobbyItemModel BuildRoom(int pageIndex, LinearLayout roomPage);
		bool IsInlineRoom(RoomName roomName);
	}
}
