using System;
using System.Linq;
using System.Threading.Tasks;
using Slots.Common.Network.Lobby;
using Slots.Common.Scene.Components;
using Slots.Common.StagesBase;
using XLog;
using ZALVETIA.Common.UI.Model.Slot;
using ZALVETIA.Common.UI.UserInterface.Lobby;

namespace ZALVETIA.Common.Stages
{
    /// <summary>
    /// The stage after the login: asks the game server for the games info, hands it to the slots manager,
    /// builds the lobby's rooms and shows the lobby, opened in its lobby room. Leaving the stage takes the
    /// lobby off the screen.
    /// </summary>
    public class LobbyStage : StageBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(LobbyStage));

        private readonly GamesInfoRequest _gamesInfoRequest;
        private readonly ISlotsManager _slotsManager;
        private readonly LobbyScreen _lobby;
        private readonly IComponentManager _componentManager;

        public LobbyStage(IViewContext screen, GamesInfoRequest gamesInfoRequest, ISlotsManager slotsManager,
            LobbyScreen lobby, IComponentManager componentManager)
            : base(screen)
        {
            _gamesInfoRequest = gamesInfoRequest;
            _slotsManager = slotsManager;
            _lobby = lobby;
            _componentManager = componentManager;
        }

        public override async Task EnterAsync()
        {
            var gamesInfo = await _gamesInfoRequest.GetGamesInfoAsync(StageCancellationToken);
            if (!_slotsManager.SetGamesInfo(gamesInfo))
                throw new InvalidOperationException("The games info holds no game list");
            StageCancellationToken.ThrowIfCancellationRequested();

            await _lobby.Init();
            _componentManager.Add(_lobby, new ComponentOption());
            var rooms = _slotsManager.Games.GroupBy(g => _lobby.LobbyScreenRoomsManager.GetRoomNameByRoomId(g.roomId))
                .Select(r => $"{r.Key} {r.Count()}");
            Log.Info($"Lobby shown in room {_lobby.CurrentRoom}; games by room: {string.Join(", ", rooms)}");
        }

        public override void Exit()
        {
            base.Exit();
            _componentManager.Remove(_lobby);
        }
    }
}
