/*
 * Builds jackpot entries from the progressive states in the start-game response and works out
 * which jackpot the current reel layout qualifies for. Initialize fills _jackpots before base
 * initialization runs. GetItems then wraps each id in a SingleJackpotDataProvider tied to the
 * start response, the spin responses and the bet manager. GetReadyJackpotId compares the reels
 * that are full of cash icons against each configured jackpot mask.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common;
using System.Collections.Generic;
using TelmeRia.Shared.Managers;
using Slots.Common.API.Model.Machine;
using TelmeRia.Slot.Slot.Slot253;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.Jackpot.DataProviders;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine.Jackpot;

namespace TelmeRia.Slot.Slot.Slot253.Jackpot
{
    public class Slot253JackpotDataProvider : JackpotDataProviderComponent, IReadyJackpotProvider
    {
        private readonly Slot253Config _config;
        private readonly IEventAggregator _eventAggregator;
        private readonly IBetManagerProvider _betManagerProvider;
        private readonly IStartGameResponseProvider _startProvider;
        private readonly IResponseProvider<SpinResponse> _spinProvider;

        private SpinResponse StartResponse => _startProvider.Response.SpinResponse;

        /// <summary>
        /// Filled once in Initialize, in the order the progressive states appear.
        /// </summary>
        private readonly IList<JackpotItemMessage> _jackpots = new List<JackpotItemMessage>();

        public Slot253JackpotDataProvider(
            IEventAggregator eventAggregator,
            IStartGameResponseProvider startProvider,
            IResponseProvider<SpinResponse> spinProvider,
            IBetManagerProvider betManagerProvider,
            Slot253Config config)
        {
            _betManagerProvider = betManagerProvider;
            _eventAggregator = eventAggregator;
            _startProvider = startProvider;
            _spinProvider = spinProvider;
            _config = config;
        }

        public override void Initialize()
        {
            foreach (var jackpot in StartResponse.GetProgressiveStates())
            {
                // First throws if a state has no checkpoint of this win type. The double value is
                // truncated when cast to long below.
                var winAmount = jackpot.checkpoints.First(y => y.winType == "COLLECT_JACKPOT_PRIZE_TO_WIN_AMOUNT").ValueAsDouble();
                var item = new JackpotItemMessage
                {
                    Id = jackpot.id, Value = (long)winAmount
                };
                _jackpots.Add(item);
            }
            base.Initialize();
        }

        /// <summary>
        /// Returns -1 when no mask is met. Example: with 5 reels, a mask marking reels 0 to 2 is
        /// ready when those three reels hold only cash icons, whatever reels 3 and 4 show.
        /// </summary>
        public int GetReadyJackpotId()
        {
            var allReelsCount = _spinProvider.Current.ViewReels.Count;
            var reelStates = new bool[allReelsCount];
            for (var reel = 0; reel < allReelsCount; reel++)
            {
                reelStates[reel] = IsReelFullOfCoins(reel);
            }

            // Filled by loop position but read back below by JackpotId, so each mask's JackpotId
            // has to equal its position in JackpotMasks.
            var readyStates = new bool[_config.JackpotsCount];
            for (var jackpot = 0; jackpot < _config.JackpotsCount; jackpot++)
            {
                var ready = true;
                for (var reel = 0; reel < allReelsCount; reel++)
                {
                    // Each mask's ReelList needs at least as many entries as there are view reels.
                    // Unmarked reels never block readiness.
                    if (_config.JackpotMasks[jackpot].ReelList[reel] && !reelStates[reel])
                    {
                        ready = false;
                    }
                }
                readyStates[jackpot] = ready;
            }

            if (readyStates.Any(x => x))
            {
                // When several masks are ready, the last one in JackpotMasks order is returned.
                return _config.JackpotMasks.Where(x => readyStates[x.JackpotId]).Select(x => x.JackpotId).Last();
            }
            return -1;
        }

        private bool IsReelFullOfCoins(int reel) => _spinProvider.Current.ViewReels[reel].All(x => _config.CashIconIds.Contains(x));

        protected override IEnumerable<IJackpotItemDataProvider> GetItems()
        {
            foreach (var jackpot in _jackpots)
            {
                // Items are created with NamedJackpot.None and only their numeric id distinguishes
                // them.
                var item = CreateItem(jackpot.Id, NamedJackpot.None);
                yield return CreateItemDataProvider(item);
            }
        }

        protected override IJackpotItemDataProvider CreateItemDataProvider(IJackpotItem item) => new SingleJackpotDataProvider(item, _eventAggregator, StartResponse, _spinProvider, _betManagerProvider.BetManager);
    }
}
