/*
 * A multi-engine game state machine component that sends spin requests carrying the feature-bet
 * multiplier id. It updates the engines from each non-null response.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.MultiEngine;
using Slots.Common.API.Model.Machine;
using Slots.Common.Network.ApiRequests;

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine
{
    class MultiEngineFeatureBetGameStateMachineComponent : MultiEngineGameStateMachineComponent
    {
        public MultiEngineFeatureBetGameStateMachineComponent()
            : base(-1)
        {
        }

        public override async Task<SpinResponse> DoRequest()
        {
            SpinResponse response = await MachineEnvironment.SpinFacade.SpinAsync(_gameFeatureManager, _gameInfo.gameSubTypeId, _cheatArea, GetMultiplierData(), _cancellationTokenSource.Token);
            // Clearing the cheat once the request returns makes it apply to one spin only.
            _cheatArea.LastCheat = ApiRequest.Cheat.None;

            if (response != null)
            {
                UpdateOnResponseReceived(response);
            }
            return response;
        }

        /// <summary>
        /// Requires _gameFeatureManager to be a FeatureBetFeatureManager. Any other type makes the
        /// as-cast null, and the method call then throws.
        /// </summary>
        protected virtual MultiplierData GetMultiplierData()
        {
            return new MultiplierData
            {
                betMultiplierId = (_gameFeatureManager as FeatureBetFeatureManager).GetBetMultiplierId()
            };
        }
    }
}
