/*
 * Jackpot data provider whose jackpot list is read once from the start-game response. Initialize
 * records each progressive state's id and its collect-to-win checkpoint value, then calls the
 * base. GetItems wraps each recorded jackpot in a per-item provider that shares the start
 * response, the live spin responses and the bet manager. GetJackpotsWon reports the current spin's
 * jackpot wins sorted by id.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.Jackpot.DataProviders;
using Slots.Common;
using Slots.Common.API.Model.Machine.Jackpot;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot269.Jackpot
{
    public class Slot269JackpotDataProvider : JackpotDataProviderComponent, ISlot269JackpotMultiWinProvider
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IBetManagerProvider _betManagerProvider;
        private readonly Shared.Slot.EnvironmentComponents.Decorators.IStartGameResponseProvider _startProvider;
        private readonly IResponseProvider<SpinResponse> _spinProvider;
        /// <summary>
        /// Filled only in Initialize, and never cleared, so a second Initialize would append the
        /// same jackpots again.
        /// </summary>
        private readonly IList<JackpotItemMessage>_jackpots = new List<JackpotItemMessage>();
        private SpinResponse StartResponse => _startProvider.Response.SpinResponse;

        public Slot269JackpotDataProvider(IEventAggregator eventAggregator, Shared.Slot.EnvironmentComponents.Decorators.IStartGameResponseProvider startProvider,
                IResponseProvider<SpinResponse> spinProvider, IBetManagerProvider betManagerProvider)
        {
            _betManagerProvider = betManagerProvider;
            _eventAggregator = eventAggregator;
            _startProvider = startProvider;
            _spinProvider = spinProvider;
        }

        public override void Initialize()
        {
            foreach (var jackpot in StartResponse.GetProgressiveStates())
            {
                // First throws if a progressive state has no checkpoint of this win type. The long
                // cast truncates toward zero, so 1234.9 becomes 1234.
                var jackpotValue = (double)jackpot.checkpoints.First(y => y.winType == "COLLECT_JACKPOT_PRIZE_TO_WIN_AMOUNT")
                    .ValueAsDouble();
                var jackpotItem = new JackpotItemMessage
                {
                    Id = jackpot.id,
                    Value = (long)jackpotValue
                };
                _jackpots.Add(jackpotItem);
            }
            base.Initialize();
        }

        public IList<JackpotItemMessage> GetJackpotsWon()
        {
            // Sorted by id so wins play in a fixed order, whatever order the features arrive in
            // within the response.
            return _spinProvider.Current.GetJackpotWinFeature().Select(x => x.WinMessage).OrderBy(x => x.Id).ToList();
        }

        protected override IEnumerable<IJackpotItemDataProvider> GetItems()
        {
            foreach (var jackpot in _jackpots)
            {
                // Every call creates fresh item providers, and each uses NamedJackpot.None.
                yield return CreateItemDataProvider(CreateItem(jackpot.Id, NamedJackpot.None));
            }
        }

        protected override IJackpotItemDataProvider CreateItemDataProvider(IJackpotItem item)
        {
            return new Slot253.Jackpot.SingleJackpotDataProvider(item, _eventAggregator, StartResponse, _spinProvider, _betManagerProvider.BetManager);
        }
    }
}
