using System.Collections.Generic;
using System.Linq;
using Slots.Common.API.Model.LobbyService.Games;

namespace ZALVETIA.Common.UI.Model.Slot
{
    /// <summary>
    /// The games of the last games info the server sent, looked up by id. A game the games info does not
    /// name is not supported and counts as locked.
    /// </summary>
    public class SlotsManager : ISlotsManager
    {
        private Dictionary<int, GameSubType> _gamesById = new Dictionary<int, GameSubType>();
        private int _goldenRoomLevel;

        public List<GameSubType> Games { get; private set; } = new List<GameSubType>();

        public GameType RootGame { get; private set; }

        public GameSubType GetFeaturedMachine() => Games.FirstOrDefault(g => g.featureGame);

        public GameSubType GetMachineWithTallIcon() => Games.FirstOrDefault(g => g.tallIconEnabled);

        public GameSubType GetEliteMachine() => Games.FirstOrDefault(g => g.vipEnabled);

        public GameSubType GetGameInfo(int gameSubTypeId) =>
            _gamesById.TryGetValue(gameSubTypeId, out var game) ? game : null;

        public int GetGoldenRoomLevel() => _goldenRoomLevel;

        /// <summary>A game can be played unless it is in maintenance or still to come.</summary>
        public bool IsAvailable(GameSubType gameInfo) => !gameInfo.maintenanceMode && !gameInfo.upcomming;

        public bool IsGameSupported(int gameSubTypeId) => _gamesById.ContainsKey(gameSubTypeId);

        /// <summary>The room of the game, 0 for a game the games info does not name.</summary>
        public int GetRoomIdForGame(int subGameId) => GetGameInfo(subGameId)?.roomId ?? 0;

        public bool IsLocked(GameSubType gameInfo) => gameInfo.locked;

        public bool IsLocked(int gameSubTypeId) => GetGameInfo(gameSubTypeId)?.locked ?? true;

        /// <summary>A game missing from the games info this client holds is one it cannot run yet.</summary>
        public bool NeedApplicationUpdate(GameSubType gameInfo) => !IsGameSupported(gameInfo.gameSubTypeId);

        public bool SetGamesInfo(GetGamesInfoResponse getGamesInfoResponse)
        {
            if (getGamesInfoResponse == null || !SetGamesInfo(getGamesInfoResponse.gameType)) return false;
            _goldenRoomLevel = getGamesInfoResponse.goldenRoomLevel;
            return true;
        }

        /// <summary>Games info without a game list is refused and the games known so far stay.</summary>
        public bool SetGamesInfo(GameType gamesInfo)
        {
            if (gamesInfo?.gameSubTypes == null) return false;
            RootGame = gamesInfo;
            Games = gamesInfo.gameSubTypes;
            _gamesById = Games.ToDictionary(g => g.gameSubTypeId);
            return true;
        }

        /// <summary>Contests show the games that can be played now.</summary>
        public bool ShowInContests(int gameSubTypeId)
        {
            var game = GetGameInfo(gameSubTypeId);
            return game != null && IsAvailable(game) && !game.locked;
        }
    }
}
