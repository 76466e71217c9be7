/*
 * Sends this slot's spin request with a callback that rewrites the response's spin result through
 * Slot159Helper, then resets the cheat marker.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.GameStateMachine;

namespace TelmeRia.Slot.Slot.Slot159
{
    internal class Slot159GameStateMachineComponent : NewGameStateMachineComponent
    {
        public override async Task<SpinResponse> DoRequest()
        {
            var result = await MachineEnvironment.SpinFacade.SpinAsync(_gameFeatureManager, _gameInfo.gameSubTypeId, _cheatArea, null, _cancellationTokenSource.Token, response =>
            {
                Slot159Helper.ChangeSpinResult(response.spinResult);
            });
            // This runs after the await, so the cheat marker is reset only once the request has
            // completed.
            _cheatArea.LastCheat = Slots.Common.Network.ApiRequests.ApiRequest.Cheat.Unused;
            return result;
        }
    }
}
