/*
 * Jackpot data provider that lists five jackpots, Mini, Minor, Major, Mega and Grand, with ids
 * from the Slot277 jackpot config. It wraps each one in a
 * Slot277ProgressiveStateJackpotDataProvider. Every wrapper gets the shared event aggregator, bet
 * manager, start response and response provider, plus the "JackpotUpdate" and "JackpotWin"
 * conditions from the condition provider.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Jackpot;
using TelmeRia.Slot.Events;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot277.Jackpot
{
    public class Slot277JackpotDataProvider : Slot212.Jackpot.Slot212JackpotDataProvider
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot277JackpotConfig _jackpotConfig;

        public Slot277JackpotDataProvider(
            IConditionProvider conditionProvider,
            IResponseProvider<SpinResponse> responseProvider,
            Slot277JackpotConfig jackpotConfig)
            : base(conditionProvider)
        {
            _responseProvider = responseProvider;
            _jackpotConfig = jackpotConfig;
        }

        /// <summary>
        /// An iterator, so items are created lazily; each enumeration builds new items and
        /// providers in the order Mini to Grand.
        /// </summary>
        protected override IEnumerable<IJackpotItemDataProvider> GetItems()
        {
            yield return CreateItemDataProvider(CreateItem(_jackpotConfig.MiniJackpotId,   NamedJackpot.Mini));
            yield return CreateItemDataProvider(CreateItem(_jackpotConfig.MinorJackpotId,  NamedJackpot.Minor));
            yield return CreateItemDataProvider(CreateItem(_jackpotConfig.MajorJackpotId,  NamedJackpot.Major));
            yield return CreateItemDataProvider(CreateItem(_jackpotConfig.MegaJackpotId,   NamedJackpot.Mega));
            yield return CreateItemDataProvider(CreateItem(_jackpotConfig.GrandJackpotId,  NamedJackpot.Grand));
        }

        /// <summary>
        /// Both conditions are fetched by name again for every item.
        /// </summary>
        protected override IJackpotItemDataProvider CreateItemDataProvider(IJackpotItem item)
        {
            // StartGameResponse is passed with whatever value it holds when this provider is
            // created.
            return new Slot277ProgressiveStateJackpotDataProvider(
                _jackpotConfig,
                item,
                MachineEnvironment.EventAggregator,
                _responseProvider,
                StartGameResponse,
                MachineEnvironment.BetManager,
                ConditionProvider.GetCondition<ICondition<SpinResponse, int>>("JackpotUpdate"),
                ConditionProvider.GetGenericCondition<ProgressiveState>("JackpotWin"));
        }
    }
}
