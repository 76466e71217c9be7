/*
 * Sends a sub game's machine requests to the game server and turns the answers into typed results.
 * Each public method picks an HTTP method, an action under the machines path and an anonymous
 * body, then hands them to SendAsync. SendAsync serializes the body with the formatter, sends it
 * through the HTTP service and deserializes a 200 answer into the asked type. The game session is
 * read only for the value of a custom cheat.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core;
using GartaVan;
using GartaVan.Request;
using Slots.Common.API.Model.Machine;
using Slots.Common.Network.ApiRequests;
using Telrania.Serialization;

namespace Slots.Common.Slot
{
    /// <summary>
    /// The machine requests on the game server: each goes through the authorized HTTP service, which adds the user's
    /// session, to "game-service/machines/{subGameId}/...". No part names these paths: they are this build's own.
    /// An answer other than 200 throws AppException, which the slot's request facade repeats. A spin with the custom
    /// cheat carries the session's cheat value (the layout the cheat panel leaves) as "cheatValue".
    /// </summary>
    public class GameService : IGameService
    {
        public const string MachinesPath = "game-service/machines";

        private readonly IHttpService _httpService;
        private readonly IDtoFormatter _formatter;
        private readonly Uri _machinesUri;
        private readonly IGameSession _gameSession;

        public GameService(IHttpService httpService, IDtoFormatter formatter, Uri serverUri, IGameSession gameSession)
        {
            _httpService = httpService;
            _formatter = formatter;
            _gameSession = gameSession;
            // Resolved relative to the server URI, so a server path without a trailing slash loses
            // its last segment.
            _machinesUri = new Uri(serverUri, MachinesPath);
        }

        public Task<StartGameResponse> StateAsync(int subGameId)
        {
            return SendAsync<StartGameResponse>(HttpMethod.Get, subGameId, "state", null);
        }

        public Task<T> SpinAsync<T>(int linesCount, int betId, int subGameId, MultiplierData multiplier,
            ApiRequest.Cheat cheat = ApiRequest.Cheat.None, IExtendedSpinData extendedData = null)
        {
            // Any other cheat sends a null cheatValue.
            var cheatValue = cheat == ApiRequest.Cheat.CustomCheat ? _gameSession.CheatValue : null;
            // The two anonymous shapes keep the extendedData key out of the body when there is
            // none; the object cast gives both branches one type.
            return SendAsync<T>(HttpMethod.Post, subGameId, "spin", extendedData == null
                ? (object)new { linesCount, betId, multiplier, cheat = cheat.ToString(), cheatValue }
                : new { linesCount, betId, multiplier, cheat = cheat.ToString(), cheatValue, extendedData });
        }

        public Task<T> BonusAsync<T>(int bonusId, int subGameId, BonusAction action, ApiRequest.Cheat cheat = ApiRequest.Cheat.None)
        {
            return SendAsync<T>(HttpMethod.Post, subGameId, "bonus",
                new { bonusId, action = action.ToString(), cheat = cheat.ToString() });
        }

        public Task<StartGameResponse> CancelBonusRestore(int subGameId)
        {
            return SendAsync<StartGameResponse>(HttpMethod.Post, subGameId, "bonus/cancel-restore", null);
        }

        public Task<T> CollectAsync<T>(int choice, int? pageId, int subGameId)
        {
            return SendAsync<T>(HttpMethod.Post, subGameId, "collect", new { choice, pageId });
        }

        private async Task<T> SendAsync<T>(HttpMethod method, int subGameId, string action, object body)
        {
            // The relative path only names the request in the error message.
            var path = $"{MachinesPath}/{subGameId}/{action}";
            // E.g. sub game 5 and action "spin" give the machines URI followed by "/5/spin".
            var request = new HttpRequest(method, $"{_machinesUri.AbsoluteUri}/{subGameId}/{action}");
            // GET state requests pass no body, so they carry no content.
            if (body != null)
                request.WithJsonContent(_formatter.Serialize(body));
            // The request cannot be cancelled from here, and the rest of the method may run off
            // the caller's context.
            var response = await _httpService.GetStringResponseAsync(request, CancellationToken.None).ConfigureAwait(false);
            if (response.StatusCode != 200)
                throw new AppException($"{path} answered {response.StatusCode}: {response.Content}");
            return _formatter.Deserialize<T>(response.Content);
        }
    }
}
