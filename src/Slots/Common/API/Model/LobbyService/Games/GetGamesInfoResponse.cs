using Slots.Common.API.Model.Rooms;

namespace Slots.Common.API.Model.LobbyService.Games
{
    /// <summary>
    /// The games the lobby shows, as the user sees them, and the lobby's settings.
    /// </summary>
    public class GetGamesInfoResponse
    {
        public GameType gameType { get; set; }
        public int goldenRoomLevel { get; set; }
        public LobbyBigIconsEnableDto lobbyBigIconsEnable { get; set; }
    }
}
