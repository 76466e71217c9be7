namespace Slots.Common.API.Model.LobbyService.Games
{
    public class GetGamesInfoResponse
    {
    }
}
