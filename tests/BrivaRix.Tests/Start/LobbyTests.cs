using System.Collections.Generic;
using Monosyne;
using Slots.Common;
using Slots.Common.API.Model.LobbyService.Games;
using Slots.Common.API.Model.Rooms;
using Xunit;
using ZALVETIA.Common.Model.Events;
using ZALVETIA.Common.UI.Model.Rooms;
using ZALVETIA.Common.UI.Model.Slot;
using ZALVETIA.Common.UI.UserInterface.Lobby;

namespace BrivaRix.Tests.Start
{
    public class LobbyTests
    {
        private static GetGamesInfoResponse GamesInfo(int goldenRoomLevel, params GameSubType[] games) =>
            new GetGamesInfoResponse { gameType = new GameType { gameSubTypes = new List<GameSubType>(games) }, goldenRoomLevel = goldenRoomLevel };

        [Fact]
        public void GamesInfoWithoutAGameListIsRefusedAndAGameItDoesNotNameIsLockedAndUnsupported()
        {
            var slots = new SlotsManager();
            Assert.True(slots.SetGamesInfo(GamesInfo(0, new GameSubType { gameSubTypeId = 7, roomId = 2 })));

            Assert.False(slots.SetGamesInfo(new GetGamesInfoResponse()));

            Assert.Equal(2, slots.GetRoomIdForGame(7));
            Assert.False(slots.IsLocked(7));
            Assert.True(slots.IsLocked(8));
            Assert.False(slots.IsGameSupported(8));
        }

        [Fact]
        public void EnteringARoomShowsItsViewAndTellsTheGameAndARoomTheLobbyHasNotLeavesItWhereItIs()
        {
            var game = new Game();
            var slots = new SlotsManager();
            slots.SetGamesInfo(GamesInfo(0, new GameSubType { gameSubTypeId = 7, roomId = 1 }));
            var events = new EventAggregator();
            var rooms = new RoomChanges();
            events.AddListener(rooms, true);
            var lobby = new LobbyScreen(game, new RoomsManager(game, slots), slots, null, events, null, null, null, null);

            lobby.Init();
            lobby.EnterToRoom(RoomName.HighLimit);
            lobby.EnterToRoom(RoomName.GoldenRoom);

            Assert.Equal(RoomName.HighLimit, lobby.CurrentRoom);
            Assert.True(lobby.HighlimitRoomContentHolder.Visible);
            Assert.False(lobby.LobbyContentHolder.Visible);
            Assert.True(lobby.LobbyScreenRoomsManager.GetRoomBuilder(RoomName.HighLimit).RoomScroll.Visible);
            Assert.False(lobby.LobbyScreenRoomsManager.GetRoomBuilder(RoomName.Lobby).RoomScroll.Visible);
            Assert.Equal(new[] { RoomName.Lobby, RoomName.HighLimit }, rooms.Seen);
        }

        private sealed class RoomChanges : IListener<RoomChangedEvent>
        {
            public List<RoomName> Seen { get; } = new List<RoomName>();

            public void Handle(RoomChangedEvent message) => Seen.Add(message.RoomName);
        }
    }
}
