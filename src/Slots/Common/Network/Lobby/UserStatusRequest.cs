using System;
using System.Threading;
using System.Threading.Tasks;
using GartaVan;
using GartaVan.Request;
using Slots.Common.API.Model.UserInfo;
using Telrania.Serialization;

namespace Slots.Common.Network.Lobby
{
    /// <summary>
    /// Asks the game server for the logged-in user's level and status (the balance), through the authorized HTTP
    /// service, which adds the user's session. No part names the path: it is this build's own.
    /// </summary>
    public class UserStatusRequest
    {
        public const string UserStatusPath = "lobby-service/user-status";

        private readonly IHttpService _httpService;
        private readonly IDtoFormatter _formatter;
        private readonly Uri _userStatusUri;

        public UserStatusRequest(IHttpService httpService, IDtoFormatter formatter, Uri serverUri)
        {
            _httpService = httpService;
            _formatter = formatter;
            _userStatusUri = new Uri(serverUri, UserStatusPath);
        }

        /// <summary>
        /// The user's status; an answer other than 200 throws HttpRequestException.
        /// </summary>
        public async Task<UserStatusResponse> GetUserStatusAsync(CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.Get, _userStatusUri.AbsoluteUri);
            var response = await _httpService.GetStringResponseAsync(request, cancellationToken).ConfigureAwait(false);
            if (response.StatusCode != 200)
                throw new System.Net.Http.HttpRequestException($"{UserStatusPath} answered {response.StatusCode}: {response.Content}");
            return _formatter.Deserialize<UserStatusResponse>(response.Content);
        }
    }
}
