using System;
using System.Threading;
using System.Threading.Tasks;
using GartaVan;
using GartaVan.Request;
using Slots.Common.API.Model.LobbyService.Games;
using Telrania.Serialization;

namespace Slots.Common.Network.Lobby
{
    /// <summary>
    /// Asks the game server for the games the lobby shows, as the logged-in user sees them; the request goes
    /// through the authorized HTTP service, which adds the user's session.
    /// </summary>
    public class GamesInfoRequest
    {
        public const string GamesInfoPath = "lobby-service/games-info";

        private readonly IHttpService _httpService;
        private readonly IDtoFormatter _formatter;
        private readonly Uri _gamesInfoUri;

        public GamesInfoRequest(IHttpService httpService, IDtoFormatter formatter, Uri serverUri)
        {
            _httpService = httpService;
            _formatter = formatter;
            _gamesInfoUri = new Uri(serverUri, GamesInfoPath);
        }

        /// <summary>
        /// The games info; an answer other than 200 throws HttpRequestException.
        /// </summary>
        public async Task<GetGamesInfoResponse> GetGamesInfoAsync(CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.Get, _gamesInfoUri.AbsoluteUri);
            var response = await _httpService.GetStringResponseAsync(request, cancellationToken).ConfigureAwait(false);
            if (response.StatusCode != 200)
                throw new System.Net.Http.HttpRequestException($"{GamesInfoPath} answered {response.StatusCode}: {response.Content}");
            return _formatter.Deserialize<GetGamesInfoResponse>(response.Content);
        }
    }
}
