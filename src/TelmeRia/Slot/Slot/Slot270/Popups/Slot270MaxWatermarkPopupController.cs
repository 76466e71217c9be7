/*
 * Opens the max-watermark popup through the shared popup controller. The token is read from the
 * current stage at each call, and the Init callback applies the requested state to the created
 * popup.
 */
using System.Threading.Tasks;
using TelmeRia.Slot.Components.PopupsComponents;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot270.Popups
{
    public class Slot270MaxWatermarkPopupController
    {
        private readonly SlotStagePopupController _popupController;
        private readonly IStageHolder _stageHolder;

        public Slot270MaxWatermarkPopupController(SlotStagePopupController popupController, IStageHolder stageHolder)
        {
            _popupController = popupController;
            _stageHolder = stageHolder;
        }

        public Task ShowPopupAsync(string state)
        {
            var token = _stageHolder.CurrentStage.StageCancellationToken;

            void Action(Slot270MaxWatermarkPopup p) => p.Init(state);

            return _popupController.ShowNewPopupV3Async<Slot270MaxWatermarkPopup>(Action, token);
        }
    }
}
