using System;
using System.Collections.Generic;
using System.Linq;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot;

namespace TelmeRia.Shared.Slot.Components.Jackpot.DataProviders
{
    /// <summary>
    /// Jackpot read from the progressive state of the same id: its multiplier is the state's
    /// checkpoint of the given type, its prize pool the state's coins. A response updates it when
    /// isUpdateAllowed holds for the response and the jackpot id, and wins it when winCondition holds
    /// for the state.
    /// </summary>
    public class ProgressiveStateJackpotDataProvider : JackpotItemDataProviderBase
    {
        protected readonly SpinResponse _startResponse;
        protected readonly IResponseProvider<SpinResponse> ResponseProvider;
        protected readonly GameFeatureManager BetManager;
        protected readonly ICondition<SpinResponse, int> IsUpdateAllowed;
        protected readonly ICondition<ProgressiveState> WinCondition;
        protected readonly string CheckpointType;

        protected SpinResponse LastResponse => ResponseProvider.Current ?? _startResponse;

        protected virtual long BetValue => BetManager.TotalFeatureValue;

        public ProgressiveStateJackpotDataProvider(IJackpotItem item, IEventAggregator eventAggregator,
            IResponseProvider<SpinResponse> responseProvider, SpinResponse startResponse, GameFeatureManager betManager,
            ICondition<SpinResponse, int> isUpdateAllowed, ICondition<ProgressiveState> winCondition, string checkpointType)
            : base(item, eventAggregator)
        {
            ResponseProvider = responseProvider;
            _startResponse = startResponse;
            BetManager = betManager;
            IsUpdateAllowed = isUpdateAllowed;
            WinCondition = winCondition;
            CheckpointType = checkpointType;
        }

        public override void Initialize()
        {
            var state = GetProgressiveState();
            if (state != null)
            {
                Recalculate(state);
            }
        }

        protected override bool CanUpdate()
        {
            return IsUpdateAllowed.IsSatisfied(LastResponse, JackpotItem.Id);
        }

        protected override void UpdateItem()
        {
            var state = FindState(LastResponse, JackpotItem.Id);
            if (state == null)
            {
                return;
            }

            Recalculate(state);
            if (WinCondition.IsSatisfied(state))
            {
                JackpotItem.TriggerWin();
            }
        }

        /// <summary>
        /// The jackpot's state in the start of the game.
        /// </summary>
        protected virtual ProgressiveState GetProgressiveState()
        {
            return FindState(_startResponse, JackpotItem.Id);
        }

        private void Recalculate(ProgressiveState state)
        {
            JackpotItem.Recalculate(state.GetTotalBetMultiplier(CheckpointType), Convert.ToInt64(state.coinsPrizePool), BetValue);
        }

        private static ProgressiveState FindState(SpinResponse response, int id)
        {
            return response?.ProgressiveStates?.FirstOrDefault(s => s.id == id);
        }
    }
}
