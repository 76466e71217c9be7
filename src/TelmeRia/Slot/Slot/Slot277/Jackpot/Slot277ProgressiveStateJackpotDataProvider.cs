/*
 * Progressive jackpot item provider built on the shared progressive-state provider, passing
 * "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE" to the base. After a response, it reads the item's
 * progressive state and, when the win condition holds, triggers one win per unit of current
 * progress. The initial state comes from the start response under the item id shifted by a
 * configured offset. Bet changes recalculate the item with the new total bet.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.Jackpot.DataProviders;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Slot.Events;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.API.Model.Machine.Features;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Jackpot;
using BetEvents = TelmeRia.Slot.Events.BetEvents;

namespace TelmeRia.Slot.Slot.Slot277.Jackpot
{
    public class Slot277ProgressiveStateJackpotDataProvider : ProgressiveStateJackpotDataProvider
    {
        private readonly Slot277JackpotConfig _jackpotConfig;

        public Slot277ProgressiveStateJackpotDataProvider(
            Slot277JackpotConfig jackpotConfig,
            IJackpotItem item, 
            IEventAggregator eventAggregator, 
            IResponseProvider<SpinResponse> responseProvider, 
            SpinResponse startResponse, 
            GameFeatureManager betManager, 
            ICondition<SpinResponse, int> isUpdateAllowed,
            ICondition<ProgressiveState> winCondition) 
            : base(item, eventAggregator, responseProvider, startResponse, betManager, isUpdateAllowed, winCondition, "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE")
        {
            _jackpotConfig = jackpotConfig;
        }

        protected override void UpdateItem()
        {
            // Looked up by the plain item id, unlike GetProgressiveState, which adds the
            // configured offset; with no state for this id, nothing happens.
            if (!LastResponse.TryGetProgressiveState(JackpotItem.Id, out ProgressiveState state))
            {
                return;
            }

            if (WinCondition.IsSatisfied(state))
            {
                // Example: currentProgress 2 calls TriggerWin twice; 0 or less calls it not at
                // all.
                for (var i = 0; i < state.currentProgress; ++i)
                {
                    JackpotItem.TriggerWin();
                }
            }
        }

        protected override ProgressiveState GetProgressiveState()
        {
            return _startResponse.GetProgressiveState(GetJackpotId());
        }

        private int GetJackpotId()
        {
            // Example: item Id 2 with an offset of 10 reads progressive state 12.
            return JackpotItem.Id + _jackpotConfig.JackpotProgressiveIdOffset;
        }

        public override void Handle(BetEvents.BetChanged message)
        {
            // Recalculates the item with the total bet from the event.
            JackpotItem.Recalculate(message.TotalBet);
        }
    }
}
