using System;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReelNetAPI;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot197
{
    /// <summary>
    /// Asks the server for the machine's state (the wheel feature components read its features), asked again
    /// until it answers; null when the machine is cancelled.
    /// </summary>
    internal class Slot197RequestHelperComponent : SlotComponent, IStateRequestHelper
    {
        public event Action<SpinResponse> StateReceived;

        public async Task<SpinResponse> GetStateAsync()
        {
            SpinResponse state;
            try
            {
                var response = await MachineEnvironment.SlotRequestFacade.CallAndRepeatWhileFails(
                    () => MachineEnvironment.GameService.StateAsync(MachineEnvironment.GameInfo.gameSubTypeId),
                    MachineEnvironment.CancellationTokenSource.Token);
                state = MachineEnvironment.ResponseConverter
                    .Convert<Slots.Common.API.Model.Machine.StartGameResponse, StartGameResponse>(response).SpinResponse;
            }
            catch (OperationCanceledException)
            {
                return null;
            }

            StateReceived?.Invoke(state);
            return state;
        }
    }
}
