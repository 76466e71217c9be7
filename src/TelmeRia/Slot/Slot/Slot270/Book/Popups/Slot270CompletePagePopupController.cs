/*
 * Opens the completed-page popup through the stage popup controller. It passes the state and the
 * page id to the popup's Init and uses the current stage's cancellation token, so leaving the
 * stage cancels the popup.
 */
using System.Threading.Tasks;
using Autofac;
using TelmeRia.Slot.Components.PopupsComponents;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot270.Book.Popups
{
    internal class Slot270CompletePagePopupController
    {
        private readonly SlotStagePopupController _popupController;
        private readonly IStageHolder _stageHolder;

        public Slot270CompletePagePopupController(SlotStagePopupController popupController, IStageHolder stageHolder)
        {
            _popupController = popupController;
            _stageHolder = stageHolder;
        }

        public Task ShowPopupAsync(string state, string pageId)
        {
            return ShowCompletePageAnimationPopupAsync(state, pageId);
        }

        private Task ShowCompletePageAnimationPopupAsync(string state, string message)
        {
            // The token is read at call time, so the popup is bound to whichever stage is current
            // when it opens.
            var token = _stageHolder.CurrentStage.StageCancellationToken;

            return _popupController.ShowNewPopupV3Async<Slot270CompletePagePopup>(p => p.Init(state, message), token);
        }
    }
}
