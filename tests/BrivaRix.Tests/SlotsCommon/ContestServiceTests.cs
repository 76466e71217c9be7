/*
 * Runs the contest leaderboard against a loopback HTTP server. A ContestService built from the
 * server's URL feeds both an aggregator and a processor. The aggregator first fetches the contest
 * list and then each processor's standings, and the test checks which standings request goes out
 * and what reaches the processor's event. A second test checks that a non-success reply comes out
 * of the service as Core.AppException, and out of the aggregator's list update as false.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BrivaRix.Tests.ClientLibraries;
using GartaVan;
using Slots.Common;
using Slots.Common.API.Model.Contests;
using Slots.Common.Lobby;
using TelmeRia.Shared.Slot.LeaderBoard.Config;
using TelmeRia.Shared.Slot.LeaderBoard.Processors;
using Telrania.Serialization;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class ContestServiceTests
    {
        /// <summary>
        /// Fixed settings shared by the aggregator and the processor. The subtype 272 and the limit
        /// 10 are the values the standings request must carry, and every interval and retry count
        /// is zero.
        /// </summary>
        private class Config : ILeaderBoardContestConfig, ILeaderBoardConfig
        {
            public int ContestGameSubtypeId => 272;
            public int HighScoresLimit => 10;
            public int ContestsUpdateInterval => 0;
            public int ContestsInfoUpdateInterval => 0;
            public int RemainingTimeUpdateInterval => 0;
            public int RemotelyCompleteTryCount => 0;
            public int RemotelyCompleteTryDelay => 0;
        }

        private static ContestService Service(LoopbackServer server) =>
            new ContestService(new HttpService(), new JsonDtoFormatter(), new Uri(server.Url));

        [Fact]
        public async Task TheLeaderboardTakesItsGamesContestFromTheListAndAsksTheServerForItsStandings()
        {
            // Any contests-list request gets two entries, and only the second (SubContestId 8)
            // lists subtype 272. Every other path gets the standings body, so the second recorded
            // request shows which contest was picked.
            using var server = new LoopbackServer(r => LoopbackServer.Json(r.PathAndQuery.StartsWith("/contest-service/contests?")
                ? "[{\"ContestListEntity\":{\"SubContestId\":5,\"Ttf\":9000,\"GameSubtypeId\":[100]}}," +
                  "{\"ContestListEntity\":{\"SubContestId\":8,\"Ttf\":9000,\"GameSubtypeId\":[272]}}]"
                : "{\"ClientContestInfoDto\":{\"ttf\":60000},\"UserInfoDto\":{\"Rank\":3,\"Value\":1500,\"FirstName\":\"Ann\"}}"));
            var service = Service(server);
            var config = new Config();
            var processor = new LeaderBoardProcessor(config, service, new TestGameSession { CurrentLevel = 12 });
            var aggregator = new LeaderBoardProcessorAggregator(config, service, new TestGameSession { CurrentLevel = 12 }, new[] { processor });
            ContestInfoResponse shown = null;
            // The handler has to be attached before the updates run, otherwise the pushed info is
            // never captured and shown stays null.
            processor.ContestInfoUpdated += info => shown = info;

            // The list call must come first so that Requests[1] is the standings call. Its
            // expected query takes contest 8 from the list, subtype 272 and limit 10 from Config,
            // and level 12 from the session.
            Assert.True(await aggregator.UpdateContestsListAsync(CancellationToken.None));
            await aggregator.UpdateContestsInfoAsync(CancellationToken.None);

            Assert.Equal("/contest-service/contests/8?gameSubTypeId=272&level=12&highScoresLimit=10", server.Requests[1].PathAndQuery);
            Assert.Equal("Ann", shown.UserInfoDto.FirstName);
            Assert.False(processor.IsRemotelyCompleted);
        }

        [Fact]
        public async Task AFailedAnswerIsAnAppExceptionThatTheLeaderboardReadsAsNoUpdate()
        {
            // Every path answers 503 with an empty object, so both the direct call and the
            // aggregator's list update meet a failed reply.
            using var server = new LoopbackServer(r => LoopbackServer.Json("{}", 503));
            var service = Service(server);

            await Assert.ThrowsAsync<Core.AppException>(() => service.GetWinningsAsync());
            // With no processors at all, the test expects the aggregator to report false rather
            // than let the exception escape.
            Assert.False(await new LeaderBoardProcessorAggregator(new Config(), service, new TestGameSession { CurrentLevel = 12 }, new ILeaderBoardProcessor[0])
                .UpdateContestsListAsync(CancellationToken.None));
        }
    }
}
