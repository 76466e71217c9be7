/*
 * Per-jackpot data provider that uses the collect-total-bet multiplier checkpoint. It reports a
 * win only when a previous spin response exists and the progressive state has the collect-coins
 * prize pool checkpoint.
 */
using Slots.Common;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Slot.Slot253.Jackpot;

namespace TelmeRia.Slot.Slot.Slot280.Jackpot
{
    public class Slot280JackpotItemDataProvider : SingleJackpotDataProvider
    {
        protected override string MultiplierCheckpointName => "COLLECT_TOTAL_BET_MULTIPLIER_TO_CALCULATE_SPIN_RESULT";

        public Slot280JackpotItemDataProvider(Shared.Slot.Components.Jackpot.IJackpotItem item, IEventAggregator eventAggregator,
            SpinResponse startResponse, IResponseProvider<SpinResponse> spinResponse, GameFeatureManager betManager)
            : base(item, eventAggregator, startResponse, spinResponse, betManager)
        {
        }

        protected override bool IsWin(ProgressiveState state)
        {
            // With no previous response the state is never counted as a win, whatever its
            // checkpoints.
            if (_spinResponse.Previous == null)
                return false;
            return state.HasCheckpoint(x => x.winType == "COLLECT_COINS_PRIZE_POOL_TO_CALCULATE_SPIN_RESULT");
        }
    }
}
