/*
 * Sends one spin request to the server and returns its response. DoRequest passes the current bet
 * manager, machine id, cheat area and multiplier. It also sends extended data carrying the current
 * server slot mode, and the current stage's cancellation token can cancel the request. After the
 * call returns, the cheat is reset to None, so it applies to a single request. A non-null response
 * is passed to the response modifier together with the provider's current response; a null
 * response is returned unchanged.
 */
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using Slots.Common.Network.ApiRequests;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot280.SpinRequestor
{
    internal class Slot280SpinRequestor : ISpinRequestor<SpinResponse>
    {
        private readonly ISpinFacadeProvider _spinFacadeProvider;
        private readonly ICheatAreaProvider _cheatAreaProvider;
        private readonly IMultiplierDataProvider _multiplierDataProvider;
        private readonly IBetManagerProvider _betManagerProvider;
        private readonly IResponseModifier<SpinResponse> _responseModifier;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IStageHolder _stageHolder;
        private readonly ISlot280SlotModeHolder _slotModeHolder;
        private readonly int _machineId;

        public Slot280SpinRequestor(ISpinFacadeProvider spinFacadeProvider, 
            ICheatAreaProvider cheatAreaProvider, 
            IMultiplierDataProvider multiplierDataProvider, 
            IBetManagerProvider betManagerProvider, 
            IResponseModifier<SpinResponse> responseModifier, 
            IResponseProvider<SpinResponse> responseProvider, 
            IStageHolder stageHolder, 
            ISlot280SlotModeHolder slotModeHolder, 
            int machineId)
        {
            _spinFacadeProvider = spinFacadeProvider;
            _cheatAreaProvider = cheatAreaProvider;
            _multiplierDataProvider = multiplierDataProvider;
            _betManagerProvider = betManagerProvider;
            _responseModifier = responseModifier;
            _responseProvider = responseProvider;
            _stageHolder = stageHolder;
            _slotModeHolder = slotModeHolder;
            _machineId = machineId;
        }

        public async Task<SpinResponse> DoRequest()
        {
            // Every argument is read at call time, so a bet, multiplier or slot-mode change made
            // before DoRequest is picked up by this request.
            var response = await _spinFacadeProvider.SpinFacade.ExtendedSpinAsync(_betManagerProvider.BetManager, _machineId, _cheatAreaProvider.CheatArea, _multiplierDataProvider.GetMultiplier(), new Slot280ExtendedSpinData { slotModeId = _slotModeHolder.CurrentServerMode }, _stageHolder.CurrentStage.StageCancellationToken);
            // Runs whether or not the response is null, but not if the awaited call throws, in
            // which case the cheat stays set.
            _cheatAreaProvider.CheatArea.LastCheat = ApiRequest.Cheat.None;

            if (response != null)
            {
                _responseModifier.Modify(response, _responseProvider.Current);
            }

            return response;
        }
    }
}
