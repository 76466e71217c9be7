/*
 * Jackpot data provider that values its jackpots from the feature bet and triggers wins from the
 * per-jackpot progressive state in the latest response.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.Jackpot.DataProviders;
using TelmeRia.Slot.Events.BetEvents;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot221
{
    public class Slot221ProgressiveStateJackpotDataProvider : ProgressiveStateJackpotDataProvider
    {
        /// <summary>
        /// The feature value, not the ordinary bet, is what Handle passes to Recalculate on every
        /// bet change.
        /// </summary>
        protected override long BetValue => BetManager.FeatureValue;

        public Slot221ProgressiveStateJackpotDataProvider(
            IJackpotItem item,
            IEventAggregator eventAggregator,
            IResponseProvider<SpinResponse> responseProvider,
            SpinResponse startResponse,
            GameFeatureManager betManager,
            ICondition<SpinResponse, int> isUpdateAllowed,
            ICondition<ProgressiveState> winCondition)
            : base(item, eventAggregator, responseProvider, startResponse, betManager,
                isUpdateAllowed, winCondition, "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE")
        {
        }

        protected override void UpdateItem()
        {
            // When the response carries no progressive state for this jackpot id, nothing is
            // triggered.
            if (!LastResponse.TryGetProgressiveState(JackpotItem.Id, out var state))
            {
                return;
            }
            
            // Once the win condition holds, one win fires per unit of currentProgress; for
            // example, progress 2 triggers two wins, which the jackpot component animates once and
            // then forwards as two Won events.
            if (WinCondition.IsSatisfied(state))
            {
                for (int i = 0; i < state.currentProgress; i++)
                {
                    JackpotItem.TriggerWin();
                }
            }
        }

        /// <summary>
        /// The incoming message is not read; the value is always rebuilt from the current feature
        /// value.
        /// </summary>
        public override void Handle(BetChanged message)
        {
            // The feature bet value recalculates the jackpot value.
            JackpotItem.Recalculate(BetValue);
        }
    }
}
