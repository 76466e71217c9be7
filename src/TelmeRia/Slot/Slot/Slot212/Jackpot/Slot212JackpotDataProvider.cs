/*
 * Declares four progressive jackpot tiers and wraps each in a progressive-state data provider. The
 * provider takes its update and win rules from named conditions supplied by the injected condition
 * provider, and reads responses through the game state machine.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.Jackpot.DataProviders;
using Slots.Common.API.Model.Machine;
using static TelmeRia.Shared.Slot.Components.Jackpot.NamedJackpot;

namespace TelmeRia.Slot.Slot.Slot212.Jackpot
{
    public class Slot212JackpotDataProvider : JackpotDataProviderComponent
    {
        /// <summary>
        /// Must supply both the "JackpotUpdate" and "JackpotWin" conditions, since every tier looks
        /// them up by those names.
        /// </summary>
        protected readonly IConditionProvider ConditionProvider;

        public Slot212JackpotDataProvider(IConditionProvider conditionProvider)
        {
            ConditionProvider = conditionProvider;
        }

        /// <summary>
        /// Tiers are produced in a fixed order with indices 0 to 3: Minor, Major, Mega, Grand.
        /// </summary>
        protected override IEnumerable<IJackpotItemDataProvider> GetItems()
        {
            yield return CreateItemDataProvider(CreateItem(0, Minor));
            yield return CreateItemDataProvider(CreateItem(1, Major));
            yield return CreateItemDataProvider(CreateItem(2, Mega));
            yield return CreateItemDataProvider(CreateItem(3, Grand));
        }

        /// <summary>
        /// Each tier gets its own provider but shares the event aggregator, bet manager, start-game
        /// response and conditions. The final string argument is passed through unchanged.
        /// </summary>
        protected override IJackpotItemDataProvider CreateItemDataProvider(IJackpotItem item)
        {
            return new ProgressiveStateJackpotDataProvider(item,
                MachineEnvironment.EventAggregator,
                new GameStateMachineResponseProvider<SpinResponse>(GameStateMachine),
                StartGameResponse,
                MachineEnvironment.BetManager,
                ConditionProvider.GetCondition<ICondition<SpinResponse, int>>("JackpotUpdate"),
                ConditionProvider.GetGenericCondition<ProgressiveState>("JackpotWin"),
                "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE");
        }
    }
}
