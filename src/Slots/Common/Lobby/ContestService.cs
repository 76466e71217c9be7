using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core;
using GartaVan;
using GartaVan.Request;
using Slots.Common.API.Model.Contests;
using Telrania.Serialization;

namespace Slots.Common.Lobby
{
    /// <summary>
    /// Asks the game server for the contests (leaderboards) a user takes part in, a contest's standings and the user's
    /// past contest winnings; the requests go through the authorized HTTP service, which adds the user's session.
    /// An answer other than 200 throws AppException, which the leaderboard logs and reads as no update.
    /// </summary>
    public class ContestService
    {
        public const string ContestsPath = "contest-service/contests";

        private readonly IHttpService _httpService;
        private readonly IDtoFormatter _formatter;
        private readonly Uri _contestsUri;

        public ContestService(IHttpService httpService, IDtoFormatter formatter, Uri serverUri)
        {
            _httpService = httpService;
            _formatter = formatter;
            _contestsUri = new Uri(serverUri, ContestsPath);
        }

        /// <summary>
        /// The running contests open to a user of the level, of the kind asked for.
        /// </summary>
        public Task<List<ContestUserListResponse>> GetContestsAsync(int level, int contestType)
        {
            return GetAsync<List<ContestUserListResponse>>($"?level={level}&contestType={contestType}");
        }

        /// <summary>
        /// What the user has won in contests that ended.
        /// </summary>
        public Task<List<WinningHistoryItem>> GetWinningsAsync()
        {
            return GetAsync<List<WinningHistoryItem>>("/winnings");
        }

        /// <summary>
        /// A sub-contest of the game: its prizes and time left, its best highScoresLimit players and the user's place.
        /// </summary>
        public Task<ContestInfoResponse> GetContestsInfoAsync(int gameSubTypeId, int subContestId, int level, int highScoresLimit)
        {
            return GetAsync<ContestInfoResponse>(
                $"/{subContestId}?gameSubTypeId={gameSubTypeId}&level={level}&highScoresLimit={highScoresLimit}");
        }

        private async Task<T> GetAsync<T>(string pathAndQuery)
        {
            var request = new HttpRequest(HttpMethod.Get, _contestsUri.AbsoluteUri + pathAndQuery);
            var response = await _httpService.GetStringResponseAsync(request, CancellationToken.None).ConfigureAwait(false);
            if (response.StatusCode != 200)
                throw new AppException($"{ContestsPath}{pathAndQuery} answered {response.StatusCode}: {response.Content}");
            return _formatter.Deserialize<T>(response.Content);
        }
    }
}
