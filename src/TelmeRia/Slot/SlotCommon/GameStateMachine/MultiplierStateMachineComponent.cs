/*
 * Sends spins like the base component but attaches multiplier data, built from the bet manager's
 * current multiplier id and feature value when the request is made. After a response arrives the
 * cheat area's last cheat is set back to physics; an exception from SpinAsync skips that reset.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine;
using Slots.Common.Network.ApiRequests;

namespace TelmeRia.Slot.SlotCommon.GameStateMachine
{
    internal class MultiplierStateMachineComponent : NewGameStateMachineComponent
    {
        public override async Task<SpinResponse> DoRequest()
        {
            var apiResponse = await MachineEnvironment.SpinFacade.SpinAsync(_gameFeatureManager, _gameInfo.gameSubTypeId, _cheatArea, GetMultiplierData(), _cancellationTokenSource.Token);
            _cheatArea.LastCheat = ApiRequest.Cheat.physics;
            return apiResponse;
        }

        protected virtual MultiplierData GetMultiplierData()
        {
            return new MultiplierData
            {
                betMultiplierId = _gameFeatureManager.BetMultiplierId,
                betMultiplierValue = _gameFeatureManager.FeatureValue
            };
        }
    }
}
