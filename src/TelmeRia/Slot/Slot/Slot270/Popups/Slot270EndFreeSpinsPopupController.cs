/*
 * Shows the end-of-free-spins popup from the current spin response. ShowEndFreeSpinsPopup reads
 * the win amount, the total free spins and the last ADDITIONAL_ITEMS feature value. It picks a
 * popup mode id through GetCorrectFreeSpinsModeId and hands everything to the popup's Init through
 * the shared popup controller, using the current stage's cancellation token.
 */
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Slot.Slot270.Configs;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot270.Popups
{
    internal class Slot270EndFreeSpinsPopupController
    {
        private readonly SlotStagePopupController _popupController;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IStageHolder _stageHolder;
        private readonly Slot270FreeSpinsModeIdConfig _modeIdConfig;

        public Slot270EndFreeSpinsPopupController(SlotStagePopupController popupController, IResponseProvider<SpinResponse> responseProvider, IStageHolder stageHolder, Slot270FreeSpinsModeIdConfig modeIdConfig)
        {
            _popupController = popupController;
            _responseProvider = responseProvider;
            _stageHolder = stageHolder;
            _modeIdConfig = modeIdConfig;
        }

        public Task ShowEndFreeSpinsPopup()
        {
            var token = _stageHolder.CurrentStage.StageCancellationToken;
            var winAmount = _responseProvider.Current.FreeSpinsAmount;
            var freeSpinsCount = _responseProvider.Current.TotalFreeSpins;
            var freeSpinsModeId = GetCorrectFreeSpinsModeId();
            // LastOrDefault yields 0 when the feature has no values, so the popup then shows zero
            // watermarks.
            var watermarkAmountOnPopup = _responseProvider.Current.GetFeatureValues<int>("ADDITIONAL_ITEMS").LastOrDefault();
            // Only a positive win gives "win"; a win of zero gives "lose".
            var state = winAmount > 0 ? "win" : "lose";

            void Action(Slot270EndFreeSpinsPopup p) => p.Init(state, freeSpinsModeId, freeSpinsCount, winAmount, watermarkAmountOnPopup);

            return _popupController.ShowNewPopupV3Async<Slot270EndFreeSpinsPopup>(Action, token);
        }

        private int GetCorrectFreeSpinsModeId()
        {
            var currFreeSpinsModeId = _modeIdConfig.DoubleMultiplierModeId;

            // A multiplier above 1 overrides the server mode. For example, a multiplier of 3 gives
            // mode 2 (the default DoubleMultiplierModeId), whatever freeSpinModeId is.
            if (_responseProvider.Current.FreeSpinsMultiplier > 1)
            {
                return currFreeSpinsModeId;
            }

            // Otherwise the server mode is mapped through the end map, so 9 becomes 1 with the
            // default map. An id missing from the map throws KeyNotFoundException.
            return _modeIdConfig.EndFreeSpinsModeIdDependencies[_responseProvider.Current.freeSpinModeId];
        }
    }
}
