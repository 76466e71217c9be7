using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Core;
using Slots.Common;
using Slots.Common.API.Model.Rooms;
using Slots.Common.DeviceInfo;
using Slots.Common.Lobby;
using Slots.Common.Navigation;
using Slots.Common.Network.Lobby;
using Slots.Common.Scene.Components;
using Slots.Common.StagesBase;
using UserService.Authorization;
using XLog;
using ZALVETIA.Common.UI.Model.Rooms;
using ZALVETIA.Common.UI.Model.Slot;
using ZALVETIA.Common.UI.UserInterface.Lobby;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using ZALVETIA.Common.UserInterface.TopPanel;

namespace ZALVETIA.Common.Stages
{
    /// <summary>
    /// The stage after the login: asks the game server for the games info, hands it to the slots manager,
    /// builds the lobby's rooms and shows the lobby, opened in its lobby room; coming back from a machine shows the
    /// lobby as it was. A click on a game's icon takes the player into the machine; a locked game stays shut and
    /// its icons show their lock animation with the game's level. Leaving the stage takes the lobby off the screen.
    /// Entering, the stage asks the contest service for the contests open to the user's level and hands them to the
    /// lobby (with whether the user is the device's standalone one). The golden room's button enters the room from
    /// its level on, and below it shows the level; the back key in another room returns to the lobby room.
    /// </summary>
    public class LobbyStage : StageBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(LobbyStage));

        /// <summary>The kind of contests asked for: the one the parts ask for (the leaderboard's).</summary>
        public const int ContestType = 1;

        private readonly GamesInfoRequest _gamesInfoRequest;
        private readonly ISlotsManager _slotsManager;
        private readonly LobbyScreen _lobby;
        private readonly IComponentManager _componentManager;
        private readonly LobbyIconModelFactory _iconModelFactory;
        private readonly IStageManager _stageManager;
        private readonly Func<int, SlotStage> _slotStage;
        private readonly ContestService _contestService;
        private readonly IGameSession _gameSession;
        private readonly INavigationStackService _navigationStack;
        private readonly IAuthorizationContextProvider _authorization;
        private readonly ILantavexDeviceInfo _deviceInfo;
        private readonly TopPanelController _topPanel;

        public LobbyStage(IViewContext screen, GamesInfoRequest gamesInfoRequest, ISlotsManager slotsManager,
            LobbyScreen lobby, IComponentManager componentManager, LobbyIconModelFactory iconModelFactory,
            IStageManager stageManager, Func<int, SlotStage> slotStage, ContestService contestService, IGameSession gameSession,
            INavigationStackService navigationStack, IAuthorizationContextProvider authorization, ILantavexDeviceInfo deviceInfo,
            TopPanelController topPanel)
            : base(screen)
        {
            _gamesInfoRequest = gamesInfoRequest;
            _slotsManager = slotsManager;
            _lobby = lobby;
            _componentManager = componentManager;
            _iconModelFactory = iconModelFactory;
            _stageManager = stageManager;
            _slotStage = slotStage;
            _contestService = contestService;
            _gameSession = gameSession;
            _navigationStack = navigationStack;
            _authorization = authorization;
            _deviceInfo = deviceInfo;
            _topPanel = topPanel;
        }

        public override async Task EnterAsync()
        {
            if (_lobby.LobbyScreenRoomsManager.GetRoomNames().Count == 0)
            {
                var gamesInfo = await _gamesInfoRequest.GetGamesInfoAsync(StageCancellationToken);
                if (!_slotsManager.SetGamesInfo(gamesInfo))
                    throw new InvalidOperationException("The games info holds no game list");
                StageCancellationToken.ThrowIfCancellationRequested();

                await _lobby.Init();
            }
            _componentManager.Add(_lobby, new ComponentOption());
            _topPanel.Show(TopPanelState.Lobby);
            _lobby.GameClicked += OnGameClicked;
            _lobby.GoldenRoomClicked += OnGoldenRoomClicked;
            _lobby.CurrentRoomChanged += OnCurrentRoomChanged;
            _lobby.OnBackRequested += OnBackRequested;
            _navigationStack.RegisterView(_lobby);
            var rooms = _slotsManager.Games.GroupBy(g => _lobby.LobbyScreenRoomsManager.GetRoomNameByRoomId(g.roomId))
                .Select(r => $"{r.Key} {r.Count()}");
            Log.Info($"Lobby shown in room {_lobby.CurrentRoom}; games by room: {string.Join(", ", rooms)}");

            try
            {
                var contests = await _contestService.GetContestsAsync(_gameSession.CurrentLevel, ContestType);
                if (StageCancellationToken.IsCancellationRequested) return;
                _lobby.UpdateContests(contests, _authorization.AuthorizationContext?.ClientType == _deviceInfo.StandaloneClientType.ToString());
                Log.Info($"Contests: {string.Join(", ", contests.Select(c => $"{c.ContestListEntity.SubContestId} {c.ContestListEntity.Name}"))}");
            }
            catch (AppException e)
            {
                Log.Warn("The contests could not be had; the lobby shows those it had", e);
            }
        }

        public override void Exit()
        {
            base.Exit();
            _lobby.GameClicked -= OnGameClicked;
            _lobby.GoldenRoomClicked -= OnGoldenRoomClicked;
            _lobby.CurrentRoomChanged -= OnCurrentRoomChanged;
            _lobby.OnBackRequested -= OnBackRequested;
            _navigationStack.UnregisterView(_lobby);
            _topPanel.Hide();
            _componentManager.Remove(_lobby);
        }

        /// <summary>
        /// Runs on the game thread; a machine that fails ends in the frame loop, as the game's other errors do.
        /// </summary>
        private async void OnGameClicked(int gameId, GameIconLocation location)
        {
            Log.Info($"game {gameId} clicked");
            var game = _slotsManager.GetGameInfo(gameId);
            if (_slotsManager.IsLocked(gameId))
            {
                var level = (game?.levelTypeId ?? 0).ToString(CultureInfo.InvariantCulture);
                Log.Info($"game {gameId} is locked (level {level})");
                foreach (var model in _iconModelFactory.GetSlotModels(gameId))
                    model.ShowLockAnimation(level);
                return;
            }
            await _stageManager.GoToAsync(_slotStage(gameId));
        }

        private void OnGoldenRoomClicked(LobbyGoldenRoomButtonUiControl button)
        {
            var level = _slotsManager.GetGoldenRoomLevel();
            if (_gameSession.CurrentLevel >= level) _lobby.EnterToRoom(RoomName.GoldenRoom);
            else button.ShowLockedTooltip(level);
        }

        private void OnCurrentRoomChanged() => Log.Info($"room {_lobby.CurrentRoom}");

        /// <summary>In a room other than the lobby the back key returns to the lobby room.</summary>
        private bool OnBackRequested()
        {
            if (_lobby.CurrentRoom == RoomName.Lobby) return false;
            _lobby.ExitFromRoom();
            return true;
        }
    }
}
