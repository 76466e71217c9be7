/*
 * Supplies the four named jackpots, Bronze, Silver, Gold and Mega with ids 0 to 3, to the base
 * jackpot data component. Each one is wrapped in a Slot280JackpotItemDataProvider built from the
 * event aggregator, the start-game spin response, the live response provider and the bet manager.
 */
using System.Collections.Generic;
using Slots.Common;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.Jackpot.DataProviders;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;

namespace TelmeRia.Slot.Slot.Slot280.Jackpot
{
    public class Slot280JackpotDataProviderComponent : JackpotDataProviderComponent
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IBetManagerProvider _betManagerProvider;
        private readonly IStartGameResponseProvider _startGameProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        public Slot280JackpotDataProviderComponent(IEventAggregator eventAggregator, IStartGameResponseProvider startGameProvider,
            IResponseProvider<SpinResponse> responseProvider, IBetManagerProvider betManagerProvider)
        {
            _betManagerProvider = betManagerProvider;
            _eventAggregator = eventAggregator;
            _startGameProvider = startGameProvider;
            _responseProvider = responseProvider;
        }

        protected override IEnumerable<IJackpotItemDataProvider> GetItems()
        {
            // These ids are the ones the jackpot controller uses to pick animation nodes and
            // popups, so changing one means changing the matching scene order.
            yield return CreateItemDataProvider(CreateItem(0, NamedJackpot.Bronze));
            yield return CreateItemDataProvider(CreateItem(1, NamedJackpot.Silver));
            yield return CreateItemDataProvider(CreateItem(2, NamedJackpot.Gold));
            yield return CreateItemDataProvider(CreateItem(3, NamedJackpot.Mega));
        }

        protected override IJackpotItemDataProvider CreateItemDataProvider(IJackpotItem item)
        {
            // The start-game response is read when each provider is created; because GetItems
            // yields lazily, that response must exist by the time the items are enumerated.
            return new Slot280JackpotItemDataProvider(item, _eventAggregator, _startGameProvider.Response.SpinResponse, _responseProvider, _betManagerProvider.BetManager);
        }
    }
}
