/*
 * Builds one inline room into the lobby. It exposes the room's name, whether it is enabled and its
 * position. Initialize takes the room id and two slot ids, and BuildRoom turns a LinearLayout page
 * into a LobbyItemModel.
 */
using ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels;
using Monosyne.Ext.Layouts.V3;
using Slots.Common.API.Model.Rooms;

namespace ZALVETIA.Common.UI.Model.Rooms
{
	public interface IInlineRoomBuilder
	{
		RoomName RoomName { get; }

		bool IsEnabled { get; }

		int RoomPosition { get; }

		void Initialize(int roomId, int slot1Id, int slot2Id);

		LobbyItemModel BuildRoom(LinearLayout roomPage);
	}
}
