/*
 * Manages lobby rooms. Init receives the game list, big-icon settings, golden room support, the
 * room set, and the icon, banner and image helpers. The manager then updates room info, opens
 * rooms and builds them through a LobbyIconModelFactoryDecorator. It looks rooms up by id or name
 * and returns the IRoomBuilder for each one. UpdateRoomsInfo and OpenRoom return a bool from an
 * async call, and the interface extends IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALVETIA.Common.Model.Rooms;
using ZALVETIA.Common.UI.UserInterface.Jackpot;
using ZALVETIA.Common.UI.UserInterface.Lobby;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.LobbyService.Games;
using Slots.Common.API.Model.Rooms;
using Slots.Common.Screen;
using Slots.Common.StagesBase;
using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;
using ZALVETIA.Common.UserInterface.GameIconFactory.Common;

namespace ZALVETIA.Common.UI.Model.Rooms
{
	public interface IRoomsManager : IDisposable
	{
		/// <summary>
		/// The image helper comes in as a Func and not as an instance, so it is only obtained when
		/// the function is invoked.
		/// </summary>
		void Init(IEnumerable<GameSubType> gamesInfo, LobbyBigIconsEnableDto lobbyBigIconsEnableDto, bool goldenRoomSupported, ILobbyRooms lobbyRooms,
			IJackpotStickerIconsController jackpotIconsStickerController, IList<AbstractNode> specialBanners, IUiControlFactory uiControlFactory, IconImageProvider iconImageProvider, Func<Slots.Common.Images.LoadImageHelper> loadImageHelper, DynamicIconManager dynamicIconManager);

		Task<bool> UpdateRoomsInfo(IViewContext screen);
		Task<bool> OpenRoom(RoomName roomName, IViewContext screen);
		RoomName GetRoomNameByRoomId(int roomId);
		List<RoomName> GetRoomNames();

		Task BuildRooms(LobbyIconModelFactoryDecorator lobbyIconModelFactory);

		/// <summary>
		/// Returns the IRoomBuilder for a name, which loads, unloads and scrolls that room.
		/// </summary>
		IRoomBuilder GetRoomBuilder(RoomName roomName);

		string GetLobbySoundUrl();

		/// <summary>
		/// Works alongside IInlineRoomsManager.IsInlineRoom, which takes the same RoomName
		/// argument.
		/// </summary>
		bool IsLobbyInlineRoom(RoomName roomName);
	}
}
