/*
 * Supplies four named jackpots, Grand, Major, Minor and Mini, each priced from a paytable entry.
 * For each item it takes the first icon configured for that item's id and looks up its paytable
 * item in the start game response. It then builds an item provider around that entry, passing in
 * one average-bet condition that all the items share. Because of that shared condition, every
 * jackpot switches between the current bet and the average bet at the same time.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.Jackpot.DataProviders;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Slot.Slot278.Configuration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot278.Jackpot
{
    public class Slot278JackpotDataProviderComponent : JackpotDataProviderComponent
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IConditionProvider _conditionProvider;
        private readonly GameFeatureManager _gameFeatureManager;
        private readonly IAverageBetDataProvider _averageBetDataProvider;
        private readonly Slot278JackpotConfig _jackpotConfig;

        private readonly ICondition _useAverageBetCondition;

        public Slot278JackpotDataProviderComponent(
            IEventAggregator eventAggregator,
            IStartGameResponseProvider startGameResponseProvider,
            IResponseProvider<SpinResponse> responseProvider,
            IConditionProvider conditionProvider,
            GameFeatureManager gameFeatureManager,
            IAverageBetDataProvider averageBetDataProvider,
            Slot278JackpotConfig jackpotConfig)
        {
            _eventAggregator = eventAggregator;
            _startGameResponseProvider = startGameResponseProvider;
            _responseProvider = responseProvider;
            _conditionProvider = conditionProvider;
            _gameFeatureManager = gameFeatureManager;
            _averageBetDataProvider = averageBetDataProvider;
            _jackpotConfig = jackpotConfig;
            // The condition is wrapped with a FallBackResponseProvider over the spin response
            // provider and the start game response provider; one instance is built here and handed
            // to every item.
            _useAverageBetCondition = _conditionProvider.GetCondition<IResponseCondition<SpinResponse>>("IsUseAverageBetForJackpots")
                .WrapWithProvider(new FallBackResponseProvider<SpinResponse>(_responseProvider, _startGameResponseProvider));
        }

        protected override IEnumerable<IJackpotItemDataProvider> GetItems()
        {
            // Yielded lazily in this order, so each item provider is created only as the sequence
            // is enumerated, and created again on every new enumeration.
            yield return CreateItemDataProvider(CreateItem(0, NamedJackpot.Grand));
            yield return CreateItemDataProvider(CreateItem(1, NamedJackpot.Major));
            yield return CreateItemDataProvider(CreateItem(2, NamedJackpot.Minor));
            yield return CreateItemDataProvider(CreateItem(3, NamedJackpot.Mini));
        }

        protected override IJackpotItemDataProvider CreateItemDataProvider(IJackpotItem item)
        {
            // First() throws InvalidOperationException if the icon list for this item is empty;
            // only the first configured icon is used.
            var icon = _jackpotConfig.JackpotIcons[item.Id].First();
            // Reads from the start game response, so that response must be present whenever the
            // items are enumerated.
            var payTableItem = _startGameResponseProvider.Response.Paytable[icon];
            return new Slot278JackpotItemDataProvider(item, _eventAggregator, payTableItem, _gameFeatureManager, _averageBetDataProvider, _useAverageBetCondition);
        }
    }
}
