/*
 * Sends a spin request through the current spin facade with the bet manager, machine id, cheat
 * area, multiplier data and stage cancellation token. A response modifier then changes any
 * non-null response in place. Each dependency is read through its provider at request time, so a
 * facade or bet manager replaced in its provider is used on the next spin.
 */
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.ReponseModifiers;
using Slots.Common.API.Model.Machine;
using Slots.Common.Network.ApiRequests;
using Slots.Common.StagesBase;

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor
{
    public class ModifiableSpinRequestor : ISpinRequestor<SpinResponse>
    {
        private readonly ISpinFacadeProvider _spinFacadeProvider;
        private readonly Managers.IBetManagerProvider _betManagerProvider;
        private readonly IMultiplierDataProvider _multiplierDataProvider;
        private readonly ICheatAreaProvider _cheatAreaProvider;
        private readonly int _machineId;
        private readonly IResponseModifier<SpinResponse> _responseModifier;
        private readonly IStageHolder _stageHolder;
        public ModifiableSpinRequestor(ISpinFacadeProvider spinFacadeProvider, Managers.IBetManagerProvider betManagerProvider,
            IMultiplierDataProvider multiplierDataProvider, ICheatAreaProvider cheatAreaProvider,
            int machineId, IResponseModifier<SpinResponse> responseModifier, IStageHolder stageHolder)
        {
            _spinFacadeProvider = spinFacadeProvider;
            _betManagerProvider = betManagerProvider;
            _multiplierDataProvider = multiplierDataProvider;
            _cheatAreaProvider = cheatAreaProvider;
            _machineId = machineId;
            _responseModifier = responseModifier;
            _stageHolder = stageHolder;
        }

        public async Task<SpinResponse> DoRequest()
        {
            // The current stage's token ties this request to whichever stage is active when the
            // spin starts.
            SpinResponse response = await _spinFacadeProvider.SpinFacade.SpinAsync(_betManagerProvider.BetManager, _machineId, _cheatAreaProvider.CheatArea, _multiplierDataProvider.GetMultiplier(), _stageHolder.CurrentStage.StageCancellationToken);
            // The reset runs only after the await returns; if SpinAsync throws, the cheat stays
            // set.
            _cheatAreaProvider.CheatArea.LastCheat = ApiRequest.Cheat.None;

            if (response != null)
            {
                // Passes null as the second argument, where ModifiableDecoratorSpinRequestor
                // passes the provider's current response.
                _responseModifier.Modify(response, null);
            }
            return response;
        }
    }
}
