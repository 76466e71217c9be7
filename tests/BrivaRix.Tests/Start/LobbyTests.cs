/*
 * Builds a LobbyScreen from working parts: rooms, slots manager, icon chain and UI factory, with
 * the remaining dependencies passed as null. It checks how the games of a games-info response are
 * placed in rooms and contests, and how clicks and room changes are reported. It also checks how
 * album badges are chosen and how SlotsManager treats a game it was never told about.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Http;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.API.Model.Contests;
using Slots.Common.API.Model.LobbyService.Games;
using Slots.Common.API.Model.Rooms;
using Slots.Common.FeatureChecker;
using Slots.Common.Images;
using Slots.Common.RemoteResource.Assets;
using Slots.Common.Screen;
using Xunit;
using ZALVETIA.Common.Model.Events;
using ZALVETIA.Common.UI.Model.Rooms;
using ZALVETIA.Common.UI.Model.Slot;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon;
using ZALVETIA.Common.UI.UserInterface.Lobby;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using ZALVETIA.Common.UserInterface.GameIconFactory.Common;
using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;
using ZALVETIA.Common.UserInterface.Lobby.Items;

namespace BrivaRix.Tests.Start
{
    public class LobbyTests
    {
        /// <summary>
        /// Puts all given games in one game type's subtype list, with goldenRoomLevel passed
        /// through as given.
        /// </summary>
        private static GetGamesInfoResponse GamesInfo(int goldenRoomLevel, params GameSubType[] games) =>
            new GetGamesInfoResponse { gameType = new GameType { gameSubTypes = new List<GameSubType>(games) }, goldenRoomLevel = goldenRoomLevel };

        /// <summary>The lobby with the parts' own rooms and icon chain; the icons' images are not to be had here.</summary>
        private static LobbyScreen Lobby(Game game, SlotsManager slots, EventAggregator events)
        {
            var uiFactory = new UiControlFactory(game);
            var images = new HttpClientFactory(new HttpClientHandlerFactory(), new IDelegatingHandlerFactory[0]);
            var icons = new DynamicIconManager(new IconImageProvider(
                new GameIconRemoteController(game, () => new LoadImageHelper(game, images), new ImagePathProvider())));
            return new LobbyScreen(game, new RoomsManager(game, slots), slots, null, events, uiFactory, null, null, icons,
                new LobbyIconModelFactory(uiFactory, new RemoteAssetsCommander(), null, null), new FeaturesChecker());
        }

        [Fact]
        public async Task TheLobbyRoomHoldsItsGamesTwoToAMachineHolderAndAClickOnOneRaisesGameClickedWithItsId()
        {
            var slots = new SlotsManager();
            // Games 1, 3 and 4 are in room 1 and game 22 is in room 2, so only the first three are
            // expected in the Lobby room's scroll.
            slots.SetGamesInfo(GamesInfo(0, new GameSubType { gameSubTypeId = 1, roomId = 1 }, new GameSubType { gameSubTypeId = 3, roomId = 1 },
                new GameSubType { gameSubTypeId = 4, roomId = 1 }, new GameSubType { gameSubTypeId = 22, roomId = 2 }));
            var lobby = Lobby(new Game(), slots, new EventAggregator());
            var clicked = new List<(int, GameIconLocation)>();
            lobby.GameClicked += (id, location) => clicked.Add((id, location));

            // Init is awaited here because the holders are looked up right after it.
            await lobby.Init();
            var holders = lobby.LobbyScreenRoomsManager.GetRoomBuilder(RoomName.Lobby).RoomScroll.FindByType<LobbyMachineHolderUiControl>();
            // Clicks the IconButton inside the second icon of the first holder, which is game 3.
            holders[0].Icon2.SceneObject.FindById<ButtonNode>("IconButton").DoClick();

            // Three games fill holders two at a time in order: (1, 3), then (4, 0). The last
            // holder's second place reports slot id 0.
            Assert.Equal(new[] { (1, 3), (4, 0) }, holders.Select(h => (h.Icon1.SlotId, h.Icon2.SlotId)));
            // One click gives one GameClicked, with the clicked game's id and the Page location.
            Assert.Equal(new[] { (3, GameIconLocation.Page) }, clicked);
        }

        [Fact]
        public async Task AContestWhoseLogoGameIsNotAmongItsGamesShowsItsGamesInTheirOrder()
        {
            var slots = new SlotsManager();
            slots.SetGamesInfo(GamesInfo(0, new GameSubType { gameSubTypeId = 5, roomId = 1 }, new GameSubType { gameSubTypeId = 9, roomId = 1 }));
            var lobby = Lobby(new Game(), slots, new EventAggregator());
            await lobby.Init();

            // The logo game, 7, is not among the contest's games 5 and 9, and the contest's node
            // is expected under the id Contest1, which goes with SubContestId 1.
            lobby.UpdateContests(new List<ContestUserListResponse> { new ContestUserListResponse { ContestListEntity =
                new ContestListEntity { SubContestId = 1, GameSubtypeId = new List<int> { 5, 9 }, LogoGameSubTypeId = 7 } } }, false);

            // The icons keep the order of GameSubtypeId, so 5 comes before 9.
            Assert.Equal(new[] { 5, 9 }, lobby.FindById<ContainerNode>("Contest1").FindByType<LobbyIconDownloadingUiControl>().Select(i => i.SlotId));
        }

        [Fact]
        public async Task AnAlbumBadgeIsTheSceneOfTheIconSettingsAlbumInTheAskedSize()
        {
            var badges = new AlbumSpecialItemBadgeFactory(new UiControlFactory(new Game()), new CollectiblesIconSettings());

            // Called with Big and with no size. Both scene names are expected from a default
            // CollectiblesIconSettings.
            var big = await badges.GetSpecialItemAsync(SpecialItemBadgeSize.Big);
            var regular = await badges.GetSpecialItemAsync();

            // The Big size differs from the regular one only by the Big suffix on the scene name.
            Assert.Equal("BenefitIcons/SpecialItems/itemLantavexJourneyBig.object", big.SceneObject.Id);
            Assert.Equal("BenefitIcons/SpecialItems/itemLantavexJourney.object", regular.SceneObject.Id);
        }

        [Fact]
        public void GamesInfoWithoutAGameListIsRefusedAndAGameItDoesNotNameIsLockedAndUnsupported()
        {
            var slots = new SlotsManager();
            // A response naming one game is accepted.
            Assert.True(slots.SetGamesInfo(GamesInfo(0, new GameSubType { gameSubTypeId = 7, roomId = 2 })));

            // A response with no game type is refused and leaves the earlier games in place, so
            // game 7 is still found in room 2 below.
            Assert.False(slots.SetGamesInfo(new GetGamesInfoResponse()));

            Assert.Equal(2, slots.GetRoomIdForGame(7));
            Assert.False(slots.IsLocked(7));
            // Game 8 was never named, so it counts as locked and as not supported.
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
            var lobby = Lobby(game, slots, events);

            // Init is started without being awaited, so the asserts see only what it did before
            // its first pending await.
            lobby.Init();
            lobby.EnterToRoom(RoomName.HighLimit);
            // The Golden Room is entered second and must leave HighLimit as the current room,
            // sending no event.
            lobby.EnterToRoom(RoomName.GoldenRoom);

            Assert.Equal(RoomName.HighLimit, lobby.CurrentRoom);
            Assert.True(lobby.HighlimitRoomContentHolder.Visible);
            Assert.False(lobby.LobbyContentHolder.Visible);
            Assert.True(lobby.LobbyScreenRoomsManager.GetRoomBuilder(RoomName.HighLimit).RoomScroll.Visible);
            Assert.False(lobby.LobbyScreenRoomsManager.GetRoomBuilder(RoomName.Lobby).RoomScroll.Visible);
            // The Lobby entry is expected from Init and the HighLimit entry from the first
            // EnterToRoom. Nothing comes from the Golden Room.
            Assert.Equal(new[] { RoomName.Lobby, RoomName.HighLimit }, rooms.Seen);
        }

        /// <summary>
        /// Records every RoomChangedEvent's room in the order it arrives.
        /// </summary>
        private sealed class RoomChanges : IListener<RoomChangedEvent>
        {
            public List<RoomName> Seen { get; } = new List<RoomName>();

            public void Handle(RoomChangedEvent message) => Seen.Add(message.RoomName);
        }
    }
}
