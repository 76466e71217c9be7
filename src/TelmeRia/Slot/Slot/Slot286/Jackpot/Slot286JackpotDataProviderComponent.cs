/*
 * Creates the per-jackpot data providers for this slot. GetItems walks JackpotIndexNames and, for
 * each index/name pair, builds an item with the base class's CreateItem and wraps it in a
 * Slot286ProgressiveStateJackpotDataProvider. Each wrapper receives the event aggregator, the live
 * spin response provider, the start-game spin response, the bet manager, the "JackpotUpdate" and
 * "JackpotWin" conditions and a fixed action string.
 */
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.Jackpot.DataProviders;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot286.Jackpot
{
    public class Slot286JackpotDataProviderComponent : JackpotDataProviderComponent
    {
        private readonly IConditionProvider _conditionProvider;
        private readonly Slot286JackpotConfig _jackpotConfig;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly IBetManagerProvider _betManagerProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IEventAggregator _eventAggregator;

        public Slot286JackpotDataProviderComponent(
            Slot286JackpotConfig jackpotConfig,
            IConditionProvider conditionProvider,
            IStartGameResponseProvider startGameResponseProvider,
            IBetManagerProvider betManagerProvider,
            IResponseProvider<SpinResponse> responseProvider,
            IEventAggregator eventAggregator
        )
        {
            _jackpotConfig = jackpotConfig;
            _conditionProvider = conditionProvider;
            _startGameResponseProvider = startGameResponseProvider;
            _betManagerProvider = betManagerProvider;
            _responseProvider = responseProvider;
            _eventAggregator = eventAggregator;
        }

        protected override IEnumerable<IJackpotItemDataProvider> GetItems()
        {
            // Items are yielded lazily in the dictionary's enumeration order. Each provider is
            // created only when the sequence is enumerated, and enumerating it again creates new
            // ones.
            foreach (var jp in _jackpotConfig.JackpotIndexNames)
            {
                yield return CreateItemDataProvider(CreateItem(jp.Key, jp.Value));
            }
        }

        protected override IJackpotItemDataProvider CreateItemDataProvider(IJackpotItem item)
        {
            // Both conditions are fetched from the provider again for every item. The start-game
            // spin response is read at creation time, so it must already exist when the items are
            // enumerated.
            return new Slot286ProgressiveStateJackpotDataProvider
                (item, _eventAggregator, _responseProvider, _startGameResponseProvider.Response.SpinResponse, _betManagerProvider.BetManager,
                    _conditionProvider.GetCondition<ICondition<SpinResponse, int>>("JackpotUpdate"),
                    _conditionProvider.GetGenericCondition<ProgressiveState>("JackpotWin"),
                    "COLLECT_JACKPOT_PRIZE_TO_WIN_AMOUNT");
        }
    }
}
