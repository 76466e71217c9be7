/*
 * Keeps one progressive jackpot item in step with spin responses and bet changes, on top of the
 * shared progressive-state data provider, which receives every constructor argument unchanged.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.Jackpot.DataProviders;
using TelmeRia.Slot.Events.BetEvents;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot286.Jackpot
{
    public class Slot286ProgressiveStateJackpotDataProvider : ProgressiveStateJackpotDataProvider
    {
        public Slot286ProgressiveStateJackpotDataProvider(IJackpotItem item, IEventAggregator eventAggregator, IResponseProvider<SpinResponse> responseProvider, SpinResponse startResponse, GameFeatureManager betManager, ICondition<SpinResponse, int> isUpdateAllowed, ICondition<ProgressiveState> winCondition, string checkpointType) : base(item, eventAggregator, responseProvider, startResponse, betManager, isUpdateAllowed, winCondition, checkpointType)
        {
        }

        protected override void UpdateItem()
        {
            // A response with no progressive state for this item's id leaves the item untouched.
            if (!LastResponse.TryGetProgressiveState(JackpotItem.Id, out var result))
            {
                return;
            }

            // The item's current multiplier is kept, the prize pool is converted to long, and
            // BetValue comes from the base class.
            JackpotItem.Recalculate(JackpotItem.Multiplier, System.Convert.ToInt64(result.coinsPrizePool), BetValue);
            if (WinCondition.IsSatisfied(result))
            {
                // One win is fired per unit of currentProgress, e.g. progress 2 calls TriggerWin
                // twice; zero or less fires none.
                for (var i = 0; i < result.currentProgress; i++)
                {
                    JackpotItem.TriggerWin();
                }
            }
        } 
        /// <summary>
        /// A bet change uses the one-argument Recalculate with the new total bet.
        /// </summary>
        public override void Handle(BetChanged message)
        {
            JackpotItem.Recalculate(message.TotalBet);
        }
    }
}
