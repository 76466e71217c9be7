/*
 * Runs one spin through the spin facade with test services and checks both the request and the
 * result. The bet manager, set up from a start-game response, supplies the line count and bet id,
 * and the cheat area supplies the cheat. The server's answer goes to the callback and is converted
 * by the provider registered in the factory. The converted response then lands in the response
 * wrapper.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Slot;
using TelmeRia;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot;
using TelmeRia.Slot;
using TelmeRia.Slot.CheatArea;
using TelmeRia.Slot.SlotCommon;
using Xunit;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

namespace BrivaRix.Tests.TelmeRia
{
    public class SpinFacadeTests
    {
        private class SlotId : ICurrentSlotIdStorage
        {
            public int CurrentSlotId { get; set; } = 77;
            public bool IsInSlot => true;
        }

        private class Requests : ISlotRequestFacade
        {
            /// <summary>
            /// Both calls run the request exactly once, so the facade gets the server's answer
            /// directly, with no retries.
            /// </summary>
            public Task<T> CallAndRepeatWhileFails<T>(Func<Task<T>> request, CancellationToken token) => request();
            public Task<T> SafeCall<T>(Func<Task<T>> request, CancellationToken token) => request();
        }

        private class Server : IGameService
        {
            public string Sent;
            /// <summary>
            /// Records what the facade sends and answers with 3 free spins. The cast through object
            /// works only when T is SpinGameResponse.
            /// </summary>
            public Task<T> SpinAsync<T>(int linesCount, int betId, int subGameId, MultiplierData multiplier, ApiRequest.Cheat cheat = ApiRequest.Cheat.None, IExtendedSpinData extendedData = null)
            {
                Sent = $"{linesCount}/{betId}/{subGameId}/{cheat}";
                return Task.FromResult((T)(object)new SpinGameResponse { spinResult = new SpinResult { freeSpins = 3 } });
            }
            public Task<Slots.Common.API.Model.Machine.StartGameResponse> StateAsync(int subGameId) => Task.FromResult<Slots.Common.API.Model.Machine.StartGameResponse>(null);
            public Task<T> BonusAsync<T>(int bonusId, int subGameId, BonusAction action, ApiRequest.Cheat cheat = ApiRequest.Cheat.None) => Task.FromResult(default(T));
            public Task<Slots.Common.API.Model.Machine.StartGameResponse> CancelBonusRestore(int subGameId) => Task.FromResult<Slots.Common.API.Model.Machine.StartGameResponse>(null);
            public Task<T> CollectAsync<T>(int choice, int? pageId, int subGameId) => throw new NotSupportedException();
        }

        private class Converter : IProvider<SpinGameResponse, SpinResponse>
        {
            /// <summary>
            /// Copies only the free-spin count, the field the later asserts depend on.
            /// </summary>
            public SpinResponse ConvertObject(SpinGameResponse obj) => new SpinResponse { FreeSpinsAmount = obj.spinResult.freeSpins };
            public void Map(SpinGameResponse source, SpinResponse target) => target.FreeSpinsAmount = source.spinResult.freeSpins;
        }

        private class Area : AbstractCheatArea
        {
            /// <summary>
            /// Passes null to the base; the test sets only LastCheat.
            /// </summary>
            public Area() : base(null) { }
        }

        [Fact]
        public async Task SpinSendsBetLinesAndTheAreasCheatThenConvertsAndRecordsTheAnswer()
        {
            var bets = new StaticLinesBetManager(new SlotId(), new TestGameSession { CurrentCoins = 1_000_000, CurrentLevel = 1 }, new EventAggregator());
            // One bet feature at the session's level 1. Its Id 4, not its value 100, is what the
            // spin sends.
            bets.PostConstruction(new StartGameResponse
            {
                LinesCount = 20,
                GameFeatures = new List<GameFeatureModel> { new GameFeatureModel { Id = 4, Value = 100, LevelId = 1, Type = GameFeatureType.Bet } }
            });
            var factory = new ProviderFactory();
            // The response converter finds Converter through this factory.
            factory.Register(new Converter());
            var server = new Server();
            var wrapper = new ResponseWrapper(false);
            var facade = new SpinFacade(new Requests(), server, new ResponseConverter(factory), wrapper);
            SpinGameResponse seen = null;

            var response = await facade.SpinAsync(bets, 77, new Area { LastCheat = ApiRequest.Cheat.physics }, null, CancellationToken.None, r => seen = r);

            // The lines come from the start response, the bet id from the feature, then the
            // subgame 77 and the cheat set on the area.
            Assert.Equal($"20/4/77/{ApiRequest.Cheat.physics}", server.Sent);
            Assert.Equal(3, seen.spinResult.freeSpins);
            Assert.Same(response, wrapper.CurrentResponse);
            // The converted response carries 3 free spins, and the wrapper reports the FreeSpins
            // state for it.
            Assert.Equal(SpinsState.FreeSpins, wrapper.CurrentSpinsState);
        }
    }
}
