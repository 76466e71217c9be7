/*
 * Runs MiniGame142 end to end on an Android platform whose assets directory holds a generated
 * common package, with a fake game service and request facade. CreateAsync writes the bonus config
 * into a zip, builds the game, creates and loads the minigame while ticking the engine, and
 * returns the pieces. One test checks the start request and the loaded scene, and the other checks
 * when the idle animation starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Platform.Android;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Slot;
using TelmeRia.Minigame;
using Xunit;

namespace BrivaRix.Tests.Minigame
{
    public class MiniGamePluginTests
    {
        /// <summary>
        /// Three Scene rounds; only the intro round executes anything, an EventHappen element
        /// holding one EmptyAction with a duration of 1000.
        /// </summary>
        private const string Config =
            "<MiniGame name='garden'><Rounds>" +
            "<Round name='intro' type='Scene' scene='bonus/intro.object'><Execute>" +
            "<Element name='EventHappen'><Group><data type='EmptyAction' duration='1000'/></Group></Element>" +
            "</Execute></Round>" +
            "<Round name='garden' type='Scene' scene='bonus/garden.object'><Execute/></Round>" +
            "<Round name='end' type='Scene' scene='bonus/end.object'><Execute/></Round>" +
            "</Rounds></MiniGame>";

        private class GameService : IGameService
        {
            /// <summary>
            /// Records every bonus request in order so a test can assert exactly which requests
            /// were made.
            /// </summary>
            public readonly List<(int bonusId, int subGameId, BonusAction action)> Calls = new List<(int, int, BonusAction)>();

            public Task<T> BonusAsync<T>(int bonusId, int subGameId, BonusAction action, ApiRequest.Cheat cheat = ApiRequest.Cheat.None)
            {
                Calls.Add((bonusId, subGameId, action));
                // Every bonus request gets the same OPEN reply with one level of saved data.
                object reply = new BonusLevelResponse
                {
                    bonusState = "OPEN",
                    savedDataByLevels = new List<List<object>> { new List<object> { 10, 20 } },
                };
                return Task.FromResult((T)reply);
            }

            /// <summary>
            /// The other service calls throw, so any request the minigame makes besides BonusAsync
            /// fails the test.
            /// </summary>
            public Task<StartGameResponse> StateAsync(int subGameId) => throw new NotSupportedException();
            public Task<T> SpinAsync<T>(int linesCount, int betId, int subGameId, MultiplierData multiplier, ApiRequest.Cheat cheat = ApiRequest.Cheat.None, IExtendedSpinData extendedData = null) => throw new NotSupportedException();
            public Task<StartGameResponse> CancelBonusRestore(int subGameId) => throw new NotSupportedException();
            public Task<T> CollectAsync<T>(int choice, int? pageId, int subGameId) => throw new NotSupportedException();
        }

        private class RequestFacade : ISlotRequestFacade
        {
            /// <summary>
            /// Both wrappers run the request once with no retry, so a failure surfaces at once.
            /// </summary>
            public Task<T> CallAndRepeatWhileFails<T>(Func<Task<T>> request, CancellationToken cancellationToken) => request();
            public Task<T> SafeCall<T>(Func<Task<T>> request, CancellationToken cancellationToken) => request();
        }

        private class IdleGame : MiniGame142
        {
            public IdleGame(IGameService gameService, MinigameStartParams startParams, SlotsGame game) : base(gameService, startParams, game) { }
            /// <summary>
            /// Exposes the engine's busy flag, which the idle test reads as the sign that an
            /// animation is running.
            /// </summary>
            public bool EngineBusy => MiniGameEngine.IsBusy;
        }

        private static async Task<(IdleGame, SlotsGame, GameService)> CreateAsync()
        {
            var assets = Directory.CreateTempSubdirectory().FullName;
            // The config goes into game142_common.zip at bonus/config.xml, the common package the
            // test expects the minigame to read its config from.
            using (var zip = ZipFile.Open(Path.Combine(assets, "game142_common.zip"), ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("bonus/config.xml").Open()))
                writer.Write(Config);
            var game = new SlotsGame(new AndroidPlatform(null, new AndroidPlatformOptions { AssetsDirectory = assets }));
            var service = new GameService();
            var miniGame = new IdleGame(service, new MinigameStartParams { StartRound = 7 }, game);
            miniGame.CreateLoadingScreen();
            var create = miniGame.CreateAsync(null, default, null, CancellationToken.None, new RequestFacade(), null, new EventAggregator());
            // The game is ticked while CreateAsync runs, up to 300 times with a 10 ms sleep, about
            // three seconds; the await after the loop then returns the result or rethrows the
            // failure.
            for (var i = 0; i < 300 && !create.IsCompleted; i++)
            {
                game.Tick(TimeSpan.Zero);
                Thread.Sleep(10);
            }
            await create;
            miniGame.Load(CancellationToken.None);
            return (miniGame, game, service);
        }

        [Fact]
        public async Task ABonusGameAsksForItsStartRoundAndReadsItsConfigFromTheMachinesCommonPackage()
        {
            var (miniGame, _, service) = await CreateAsync();

            // The start round from the parameters goes out as the bonus id and 142 as the sub-game
            // id, in a single request with no action.
            Assert.Equal((7, 142, BonusAction.None), Assert.Single(service.Calls));
            Assert.NotEmpty(miniGame.Scene.Children);
        }

        [Fact]
        public async Task AnItemLeftToPickPlaysAnIdleAnimationOnlyAfterTheIdleTime()
        {
            var (miniGame, game, _) = await CreateAsync();
            miniGame.Start();

            // 48 ticks of 100 ms take the game to 4.8 seconds with no animation running at any
            // point.
            for (var i = 0; i < 48; i++)
            {
                game.Tick(TimeSpan.FromMilliseconds(100));
                Assert.False(miniGame.EngineBusy);
            }
            var played = false;
            // The next 24 ticks reach 7.2 seconds; the flag is OR-ed across them because a short
            // idle animation may already be over by the last tick.
            for (var i = 0; i < 24; i++)
            {
                game.Tick(TimeSpan.FromMilliseconds(100));
                played |= miniGame.EngineBusy;
            }

            Assert.True(played);
        }
    }
}
