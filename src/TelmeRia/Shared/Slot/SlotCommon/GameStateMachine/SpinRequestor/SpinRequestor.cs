/*
 * A plain spin requestor. It sends the spin through the current spin facade with the bet manager,
 * machine id, cheat area, multiplier data and the active stage's cancellation token. The response
 * is returned unchanged, including null.
 */
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using Slots.Common.API.Model.Machine;
using Slots.Common.Network.ApiRequests;
using Slots.Common.StagesBase;

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor
{
    public class SpinRequestor : ISpinRequestor<SpinResponse>
    {
        private readonly ISpinFacadeProvider _spinFacadeProvider;
        private readonly Managers.IBetManagerProvider _betManagerProvider;
        private readonly IMultiplierDataProvider _multiplierDataProvider;
        private readonly ICheatAreaProvider _cheatAreaProvider;
        private readonly IStageHolder _stageHolder;
        private readonly int _machineId;
        
        public SpinRequestor(ISpinFacadeProvider spinFacadeProvider, Managers.IBetManagerProvider betManagerProvider, IMultiplierDataProvider multiplierDataProvider, ICheatAreaProvider cheatAreaProvider, IStageHolder stageHolder, int machineId)
        {
            _spinFacadeProvider = spinFacadeProvider;
            _betManagerProvider = betManagerProvider;
            _multiplierDataProvider = multiplierDataProvider;
            _cheatAreaProvider = cheatAreaProvider;
            _stageHolder = stageHolder;
            _machineId = machineId;
        }

        public async Task<SpinResponse> DoRequest()
        {
            SpinResponse response;
            // Every provider is read here rather than stored in the constructor, so changes made
            // to them between spins are picked up by the next request.
            response = await _spinFacadeProvider.SpinFacade.SpinAsync(_betManagerProvider.BetManager, _machineId, _cheatAreaProvider.CheatArea, _multiplierDataProvider.GetMultiplier(), _stageHolder.CurrentStage.StageCancellationToken);
            // Resetting the cheat after the request returns makes it apply to a single spin. An
            // exception from SpinAsync skips the reset.
            _cheatAreaProvider.CheatArea.LastCheat = ApiRequest.Cheat.None;

            return response;
        }
    }
}
