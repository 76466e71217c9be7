using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.CheatArea;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Slot;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Sends a spin for the current bet and lines, repeating it while it fails, and turns the
    /// server's answer into the SpinResponse the state machines work on.
    /// </summary>
    public class SpinFacade
    {
        private readonly ISlotRequestFacade _requestFacade;
        private readonly IGameService _gameService;
        private readonly ResponseConverter _responseConverter;
        private readonly ResponseWrapper _responseWrapper;

        public SpinFacade(ISlotRequestFacade requestFacade, IGameService gameService, ResponseConverter responseConverter, ResponseWrapper responseWrapper)
        {
            _requestFacade = requestFacade;
            _gameService = gameService;
            _responseConverter = responseConverter;
            _responseWrapper = responseWrapper;
        }

        public Task<SpinResponse> SpinAsync(GameFeatureManager betManager, int machineId, MultiplierData multiplierData, CancellationToken token)
        {
            return SpinAsync(betManager, machineId, null, multiplierData, token);
        }

        /// <summary>
        /// A spin that sends the machine's own data along (Slot280's spin requestor sends its slot mode).
        /// </summary>
        public Task<SpinResponse> ExtendedSpinAsync(GameFeatureManager betManager, int machineId, AbstractCheatArea cheatArea,
            MultiplierData multiplierData, IExtendedSpinData extendedData, CancellationToken token)
        {
            return SpinAsync(betManager, machineId, cheatArea, multiplierData, token, null, extendedData);
        }

        /// <summary>
        /// The cheat area's last cheat goes with the request (none without an area); clearing it
        /// afterwards is the caller's part. onResponse sees the server's answer before it is
        /// converted, so it may change it. A cancelled request gives null.
        /// </summary>
        public virtual async Task<SpinResponse> SpinAsync(GameFeatureManager betManager, int machineId, AbstractCheatArea cheatArea,
            MultiplierData multiplierData, CancellationToken token, Action<SpinGameResponse> onResponse = null, IExtendedSpinData extendedData = null)
        {
            var cheat = cheatArea?.LastCheat ?? ApiRequest.Cheat.None;
            var response = await _requestFacade.CallAndRepeatWhileFails(
                () => _gameService.SpinAsync<SpinGameResponse>(betManager.LinesCount, betManager.BetId, machineId, multiplierData, cheat, extendedData),
                token);
            if (response == null)
            {
                return null;
            }

            onResponse?.Invoke(response);
            var spinResponse = _responseConverter.Convert<SpinGameResponse, SpinResponse>(response);
            _responseWrapper?.ParseResponse(response, spinResponse);
            return spinResponse;
        }
    }
}
