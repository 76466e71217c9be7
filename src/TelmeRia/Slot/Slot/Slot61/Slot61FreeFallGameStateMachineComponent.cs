/*
 * Sends the Slot61 free-fall spin request. It puts the feature manager's bet multiplier id and
 * value into MultiplierData and spins through the spin facade with the game subtype, cheat area
 * and cancellation token. It then resets the cheat to None.
 */
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.Inputs;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot57;
using Monosyne;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;
using Slots.Common.Model;
using Slots.Common.Network.ApiRequests;

namespace TelmeRia.Slot.Slot.Slot61
{
    internal class Slot61FreeFallGameStateMachineComponent : FreeFallGameStateMachineComponent
    {
        public override async Task<SpinResponse> DoRequest()
        {
            var multiplierData = new MultiplierData
            {
                betMultiplierId = _gameFeatureManager.BetMultiplierId,
                betMultiplierValue = _gameFeatureManager.FeatureValue,
            };

            var result = await MachineEnvironment.SpinFacade.SpinAsync(_gameFeatureManager, _gameInfo.gameSubTypeId, _cheatArea, multiplierData, _cancellationTokenSource.Token);

            // This is reached only after the awaited spin returns; if SpinAsync throws, the cheat
            // stays set.
            _cheatArea.LastCheat = ApiRequest.Cheat.None;

            return result;
        }
    }
}
