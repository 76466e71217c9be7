/*
 * When the spin's wheel holds a won FreeGames prize, requests fresh state and copies its features
 * into the current response. It then broadcasts the result as ResponseUpdated. The runner's
 * awaiter is referenced for the length of the request.
 */
namespace TelmeRia.Slot.Slot.Slot197.WheelFeature
{
    using System.Linq;
    using System.Threading.Tasks;

    using Slots.Common;
    using Slots.Common.API.Model.Machine;

    using Core;
    using Core.ReelNetAPI;
    using Core.Extensions;
    using Shared.Slot.ReelNetAPI;

    using Events.SoundEvents;
    using MultiEngine.Actions.Lines;



    using Components;

    internal class Slot197UpdateResponseComponent : SlotComponent, IRunnerComponent
    {
        private readonly IStateRequestHelper _requestHelper;

        public Slot197UpdateResponseComponent(IStateRequestHelper requestHelper)
        {
            _requestHelper = requestHelper;
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            if (IsFreeSpinsWin())
            {
                // AddRef before the request and Release after it keep the awaiter's count raised
                // for as long as the state request is in flight.
                awaiter.AddRef();
                var response = await GetStateAsync();
                awaiter.Release();
                MachineEnvironment.EventAggregator.SendMessage(new Slot197Events.ResponseUpdated(response));
            }
        }

        private async Task<SpinResponse> GetStateAsync()
        {
            var response = await _requestHelper.GetStateAsync();
            // The current response, or the restart-game response when there is none, is updated in
            // place and returned.
            var current = CurrentResponse ?? MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;
            // If the fetched response or its features are null, the current response is returned
            // unchanged.
            if (response?.Features != null)
            {
                current.Features = response.Features.ToList();
            }

            return current;
        }

        private bool IsFreeSpinsWin()
        {
            var wheelFeature = (CurrentResponse ?? MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse)
                .GetWheelFeature();
            return wheelFeature
                .Any(x => x.Won && x.Type == PrizeType.FreeGames);
        }
    }
}
