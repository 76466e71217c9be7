/*
 * Opens the tooltip popup through the shared popup controller, passing the current stage's
 * cancellation token read at call time. The Init callback hands both the state and mode strings to
 * the created popup.
 */
using System.Threading.Tasks;
using TelmeRia.Slot.Components.PopupsComponents;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot270.Popups
{
    public class Slot270TooltipPopupController
    {
        private readonly SlotStagePopupController _popupController;
        private readonly IStageHolder _stageHolder;

        public Slot270TooltipPopupController(SlotStagePopupController popupController, IStageHolder stageHolder)
        {
            _popupController = popupController;
            _stageHolder = stageHolder;
        }

        public Task ShowPopupAsync(string state, string mode)
        {
            var token = _stageHolder.CurrentStage.StageCancellationToken;

            void Action(Slot270TooltipPopup p) => p.Init(state, mode);

            return _popupController.ShowNewPopupV3Async<Slot270TooltipPopup>(Action, token);
        }
    }
}
