/*
 * Requests the scatter mini-game result from the machine service. The request is built from the
 * current bet's id, line count and total feature value, plus the machine id given at construction.
 * The call passes the current stage's cancellation token.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.ServiceFacade;
using Slots.Common.API.Model.Machine;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot263.Scatter
{
    internal class Slot263WheelOfFortuneDataProvider : IWheelOfFortuneDataProvider
    {
        private readonly int _machineId;
        private readonly IStageHolder _stage;
        private readonly IMachineServiceFacade _serviceFacade;
        private readonly IBetManagerProvider _betManagerProvider;

        public Slot263WheelOfFortuneDataProvider(
            IMachineServiceFacade serviceFacade,
            IBetManagerProvider betManagerProvider,
            IStageHolder stage,
            int machineId)
        {
            _stage = stage;
            _machineId = machineId;
            _serviceFacade = serviceFacade;
            _betManagerProvider = betManagerProvider;
        }

        public Task<ScatterResponse> GetResponseAsync()
        {
            return _serviceFacade.GetScatterAsync<ScatterMiniGameMessage, ScatterResponse>(GetParams(), _stage.CurrentStage.StageCancellationToken);
        }

        private ScatterRequestParams GetParams()
        {
            var percents = _betManagerProvider.BetManager.BetId;
            int lines = _betManagerProvider.BetManager.LinesCount;
            var totalFeatureValue = _betManagerProvider.BetManager.TotalFeatureValue;

            // The first argument is always 0. The other values are read from the bet manager when
            // the request is made, so a bet change made before the call is included.
            return new ScatterRequestParams(0, lines, percents, totalFeatureValue, _machineId);
        }
    }
}
