using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.LobbyService.Games;
using Slots.Common.API.Model.Rooms;
using Slots.Common.Images;
using Slots.Common.Screen;
using Slots.Common.StagesBase;
using ZALVETIA.Common.UI.Model.Slot;
using ZALVETIA.Common.UI.UserInterface.Jackpot;
using ZALVETIA.Common.UI.UserInterface.Lobby;
using ZALVETIA.Common.UserInterface.GameIconFactory.Common;

namespace ZALVETIA.Common.UI.Model.Rooms
{
    /// <summary>
    /// The lobby's rooms: the lobby and the high limit room, and the golden room where it is supported, each
    /// with its builder in its own view of the lobby; a room's id is its name's value. One room is open at a time.
    /// </summary>
    public class RoomsManager : IRoomsManager
    {
        private readonly Game _game;
        private readonly ISlotsManager _slotsManager;
        private readonly List<RoomBuilder> _rooms = new List<RoomBuilder>();
        private List<GameSubType> _games = new List<GameSubType>();
        private IRoomBuilder _openRoom;
        private RoomName _openRoomName;

        public RoomsManager(Game game, ISlotsManager slotsManager)
        {
            _game = game;
            _slotsManager = slotsManager;
        }

        public void Init(IEnumerable<GameSubType> gamesInfo, LobbyBigIconsEnableDto lobbyBigIconsEnableDto, bool goldenRoomSupported,
            ILobbyRooms lobbyRooms, IJackpotStickerIconsController jackpotIconsStickerController, IList<AbstractNode> specialBanners,
            IUiControlFactory uiControlFactory, IconImageProvider iconImageProvider, Func<LoadImageHelper> loadImageHelper,
            DynamicIconManager dynamicIconManager)
        {
            _games = gamesInfo.ToList();
            void AddRoom(RoomName name, RoomType type, ContainerNode contentHolder, Action showView) =>
                _rooms.Add(new RoomBuilder
                {
                    Id = (int) name, Type = type, Name = name,
                    Builder = new LobbyRoomBuilder(_game, type, contentHolder, showView, () => _games, uiControlFactory, dynamicIconManager),
                });

            AddRoom(RoomName.Lobby, RoomType.Lobby, lobbyRooms.LobbyContentHolder, lobbyRooms.SetLobbyView);
            AddRoom(RoomName.HighLimit, RoomType.HighLimit, lobbyRooms.HighlimitRoomContentHolder, lobbyRooms.SetHighlimitView);
            if (goldenRoomSupported)
                AddRoom(RoomName.GoldenRoom, RoomType.Golden, lobbyRooms.GoldenRoomContentHolder, lobbyRooms.SetGoldenRoomView);
        }

        /// <summary>The rooms take the games of the last games info; false while it holds none.</summary>
        public Task<bool> UpdateRoomsInfo(IViewContext screen)
        {
            _games = _slotsManager.Games;
            return Task.FromResult(_games.Count > 0);
        }

        /// <summary>The open room is unloaded and the given one loaded; false for a room the lobby does not have.</summary>
        public Task<bool> OpenRoom(RoomName roomName, IViewContext screen)
        {
            var builder = GetRoomBuilder(roomName);
            if (builder == null) return Task.FromResult(false);
            _openRoom?.UnLoadRoom();
            builder.LoadRoom(_openRoomName, true);
            _openRoom = builder;
            _openRoomName = roomName;
            return Task.FromResult(true);
        }

        /// <summary>A room id the lobby does not have is the lobby's.</summary>
        public RoomName GetRoomNameByRoomId(int roomId) =>
            _rooms.Any(r => r.Id == roomId) ? _rooms.First(r => r.Id == roomId).Name : RoomName.Lobby;

        public List<RoomName> GetRoomNames() => _rooms.Select(r => r.Name).ToList();

        public Task BuildRooms(LobbyIconModelFactoryDecorator lobbyIconModelFactory) =>
            Task.WhenAll(_rooms.Select(r => r.Builder.BuildRoom(r.Id, lobbyIconModelFactory)));

        public IRoomBuilder GetRoomBuilder(RoomName roomName) => _rooms.FirstOrDefault(r => r.Name == roomName).Builder;

        /// <summary>The games info names no lobby music, so there is no address to load it from.</summary>
        public string GetLobbySoundUrl() => null;

        public bool IsLobbyInlineRoom(RoomName roomName) => GetRoomBuilder(roomName) is IInlineRoomBuilder;

        public void Dispose()
        {
            foreach (var room in _rooms) room.Builder.Dispose();
            _rooms.Clear();
        }
    }
}
