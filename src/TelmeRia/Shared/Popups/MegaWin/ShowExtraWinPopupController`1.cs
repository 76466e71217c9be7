using System;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace TelmeRia.Shared.Popups.MegaWin
{
    /// <summary>
    /// Shows the extra win popup TPopup (big, mega, super win) on the slot's stage and completes
    /// when it closes.
    /// </summary>
    public class ShowExtraWinPopupController<TPopup> : ControllerWithResultBase where TPopup : PopupV3Layout<Unit>
    {
        private readonly SlotUiControlFactory _slotUiControlFactory;
        private readonly IStageHolder _stageHolder;

        private TPopup _popup;

        public ShowExtraWinPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder)
        {
            _slotUiControlFactory = slotUiControlFactory;
            _stageHolder = stageHolder;
        }

        /// <summary>
        /// A cancelled stage leaves the popup null, and OnStart then completes without showing it.
        /// </summary>
        protected override async Task OnInitializeAsync()
        {
            try
            {
                _popup = await _slotUiControlFactory.CreateAndInitializeAsync<TPopup>(_stageHolder.CurrentStage.StageCancellationToken);
            }
            catch (OperationCanceledException) { }
        }

        protected override async void OnStart()
        {
            try
            {
                if (_popup != null)
                {
                    var stage = _stageHolder.CurrentStage;
                    await stage.Screen.ShowPopupV3Async(_popup, stage.StageCancellationToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                Complete(Unit.Nothing);
            }
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            _popup?.Dispose();
        }
    }
}
