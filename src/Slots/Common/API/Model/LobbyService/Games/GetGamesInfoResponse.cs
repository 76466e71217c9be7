namespace Slots.Common.API.Model.LobbyService.Games
{
    /// <summary>
    /// The games the lobby shows, as the user sees them, and the level that opens the golden room (0: none).
    /// </summary>
    public class GetGamesInfoResponse
    {
        public GameType gameType { get; set; }
        public int goldenRoomLevel { get; set; }
    }
}
