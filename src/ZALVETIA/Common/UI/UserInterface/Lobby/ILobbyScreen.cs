/*
 * Lobby screen contract covering room navigation, game icon input, contests, scroll position and
 * music, on top of IBackgroundSound. Room changes go through EnterToRoom and ExitFromRoom, while
 * CurrentRoom and the CurrentRoomChanged event expose room state. Clicks and long taps on games
 * reach subscribers as events carrying a game id and a GameIconLocation. Other room, contest and
 * challenge entry points are plain events. Init returns a Task and takes optional collaborators.
 */
using Monosyne;
using Monosyne.Scene.Common;
using Monosyne.Scene.V3.Drawable;
using Monosyne.Scene.V3.Effects.PointLight;
using Monosyne.Scene.V3.Layout;
using ZALVETIA.Common.UI.Model.Jackpot;
using ZALVETIA.Common.UI.Model.Rooms;
using ZALVETIA.Common.UI.UserInterface.Jackpot;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items;
using Slots.Common.API.Model;
using Slots.Common.API.Model.Contests;
using Slots.Common.API.Model.Rooms;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UserInterface.Lobby.Items;
using ZALVETIA.Common.UserInterface.GameIconFactory;

namespace ZALVETIA.Common.UI.UserInterface.Lobby
{
    public interface ILobbyScreen : IBackgroundSound
    {
        /// <summary>
        /// usingTransitions defaults to true, so a call that omits it asks for transitions.
        /// ExitFromRoom has the same default.
        /// </summary>
        void EnterToRoom(RoomName roomName, bool usingTransitions = true);

        void ExitFromRoom(bool usingTransitions = true);

        bool FeaturedMachineSupported { get; }

        bool TallIconSupported { get; }

        bool EliteMachineSupported { get; }

        event Action<int, GameIconLocation> GameClicked;

        event Action<int, GameIconLocation> GameLongTap;

        event Action<LobbyGoldenRoomButtonUiControl> GoldenRoomClicked;

        event Action<RoomName> XmasRoomClicked;

        event Action<RoomName> OpenNewXmasRoomClicked;

        event Action<RoomName> OpenOldXmasRoomClicked;

        event Action OpenXmasChallengeCenterClicked;

        event Action CurrentRoomChanged;

        event Action OpenContestItem;

        event Action OpenInfinityChallengeMap;

        /// <summary>
        /// Both arguments default to null, so Init can be called with neither a sticker controller
        /// nor special banners. It returns a Task for the caller to await.
        /// </summary>
        Task Init(IJackpotStickerIconsController jackpotIconsStickerController = null, IList<AbstractNode> specialBanners = null );

        RoomName CurrentRoom { get; }

        /// <summary>
        /// A Func&lt;bool&gt; event. By delegate rules, when several handlers are subscribed,
        /// raising it returns only the last handler's result.
        /// </summary>
        event Func<bool> OnBackRequested;

        float ScrollOffset { get; set; }

        void ScrollToContests(bool withAnimation);

        void Update(GameTime time);

        void UpdateContests(List<ContestUserListResponse> contests, bool isStandalone);

        ContainerNode JackpotWinnersBgHolder { get; }

        ContainerNode McaHolder { get; }

        ContainerNode AdvertisingHolder { get; }

        Model.Rooms.IRoomsManager LobbyScreenRoomsManager { get; }

        void ScrollToGame(int gameSubTypeId);

        void ChangeMusic(SoundNode music);
    }

}
