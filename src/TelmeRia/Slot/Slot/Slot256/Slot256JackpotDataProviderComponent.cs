/*
 * Supplies the jackpot data providers for three progressive jackpots. GetItems creates items at
 * indices 0, 1 and 2, paired with the mini, minor and major progressive jackpots, and passes each
 * one through CreateItemDataProvider. That method wraps the item in a
 * ProgressiveStateJackpotDataProvider fed by the event aggregator, the spin response provider, the
 * start-game spin response, the feature manager and two conditions looked up by name. GetItems is
 * an iterator, so providers are built anew on each enumeration, and the start-game response is
 * read at that moment.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.Jackpot.DataProviders;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using Slots.Common;
using ZALVETIA.Condition;

namespace TelmeRia.Slot.Slot.Slot256
{
    public class Slot256JackpotDataProviderComponent : JackpotDataProviderComponent
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly GameFeatureManager _betManager;
        private readonly IConditionProvider _conditionProvider;

        public Slot256JackpotDataProviderComponent(
            IEventAggregator eventAggregator,
            IResponseProvider<SpinResponse> responseProvider,
            IStartGameResponseProvider startGameResponseProvider,
            GameFeatureManager betManager,
            IConditionProvider conditionProvider)
        {
            _eventAggregator = eventAggregator;
            _responseProvider = responseProvider;
            _startGameResponseProvider = startGameResponseProvider;
            _betManager = betManager;
            _conditionProvider = conditionProvider;
        }

        protected override IEnumerable<IJackpotItemDataProvider> GetItems()
        {
            // The index passed to CreateItem fixes each jackpot's position: mini is 0, minor is 1
            // and major is 2.
            yield return CreateItemDataProvider(CreateItem(0, NamedJackpot.MiniProggressive));
            yield return CreateItemDataProvider(CreateItem(1, NamedJackpot.MinorProggressive));
            yield return CreateItemDataProvider(CreateItem(2, NamedJackpot.MajorProggressive));
        }

        protected override IJackpotItemDataProvider CreateItemDataProvider(IJackpotItem item)
        {
            // The "JackpotUpdate" and "JackpotWin" conditions are looked up again for every item,
            // so they must already be registered in the condition provider before GetItems is
            // enumerated.
            return new ProgressiveStateJackpotDataProvider(item, _eventAggregator,
                _responseProvider, _startGameResponseProvider.Response.SpinResponse, _betManager,
                _conditionProvider.GetCondition<ICondition<SpinResponse, int>>("JackpotUpdate"),
                _conditionProvider.GetGenericCondition<Slots.Common.API.Model.Machine.ProgressiveState>("JackpotWin"),
                "COLLECT_TOTAL_BET_MULTIPLIER_TO_CALCULATE_SPIN_RESULT"
            );
        }
    }
}
