/*
 * Keeps one jackpot item in step with server responses. Initialize reads the item's progressive
 * state from the start response. UpdateItem reads it from the latest spin response, or from the
 * start response when there is none yet. Both feed Recalculate with a total-bet multiplier, the
 * prize pool in coins and the current total bet. After an update, TriggerWin fires when IsWin
 * accepts the state. The multiplier is always taken from the start response's states, whichever
 * response supplied the pool.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.Jackpot.DataProviders;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot253.Jackpot
{
    public class SingleJackpotDataProvider : JackpotItemDataProviderBase
    {

        private readonly SpinResponse _startResponse;
        
        /// <summary>
        /// Falls back to the start response while the spin provider has no current response.
        /// </summary>
        private SpinResponse LastResponse => _spinResponse.Current ?? _startResponse;
        
        protected readonly IResponseProvider<SpinResponse> _spinResponse;
        
        private readonly GameFeatureManager _betManager;
        private long TotalBet => _betManager.TotalFeatureValue;

        /// <summary>
        /// Checkpoint passed to GetTotalBetMultiplier; subclasses can override it to read another
        /// checkpoint.
        /// </summary>
        protected virtual string MultiplierCheckpointName => "COLLECT_JACKPOT_PRIZE_TO_WIN_AMOUNT";

        public SingleJackpotDataProvider(
            IJackpotItem item,
            IEventAggregator eventAggregator, SpinResponse startResponse,
            IResponseProvider<SpinResponse> spinResponse, GameFeatureManager betManager) : base(item, eventAggregator)
        {
            _betManager = betManager;
            _spinResponse = spinResponse;
            _startResponse = startResponse;
        }

        public override void Initialize()
        {
            // A start response without a state for this jackpot leaves the item unchanged.
            if (!_startResponse.TryGetProgressiveState(JackpotItem.Id, out var state))
                return;

            JackpotItem.Recalculate(
                GetTotalBetMultiplier(JackpotItem.Id), 
                System.Convert.ToInt64(state.coinsPrizePool),
                TotalBet              
           );
        }

        protected override void UpdateItem()
        {
            // A response without this jackpot's state skips both the recalculation and the win
            // check.
            if (!LastResponse.TryGetProgressiveState(JackpotItem.Id, out var state))
                return;

            JackpotItem.Recalculate(
                GetTotalBetMultiplier(JackpotItem.Id),
                System.Convert.ToInt64(state.coinsPrizePool),
                TotalBet
            );
            // Recalculate runs first, so the item already holds this response's pool when the win
            // fires.
            if (IsWin(state))
            {
                JackpotItem.TriggerWin();
            } 
          
        }

        protected virtual bool IsWin(ProgressiveState state)
        {
            return state.IsFilled();
        }

        private double GetTotalBetMultiplier(int jackpotId)
        {
            // Single throws if the start response has no state, or more than one, with this id,
            // even when the last response has one.
            return _startResponse.GetProgressiveStates().Single(x => x.id == jackpotId).
                GetTotalBetMultiplier(MultiplierCheckpointName);
        }

        protected override bool CanUpdate()
        {
            // Always permits updates.
            return true;
        }
    }

}
