using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace TelmeRia.Shared.Popups.MegaWin
{
    /// <summary>
    /// Shows the extra win popup TPopup (big, mega, super win) on the slot's stage and completes
    /// when it closes. The respins popups are shown the same way, modally and filled by CustomizePopup.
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
                CustomizePopup(_popup);
            }
            catch (OperationCanceledException) { }
        }

        protected virtual void CustomizePopup(TPopup popup)
        {
        }

        protected virtual Task ShowAsync(IViewContext screen, TPopup popup, CancellationToken cancellationToken)
        {
            return screen.ShowPopupV3Async(popup, cancellationToken);
        }

        protected override async void OnStart()
        {
            try
            {
                if (_popup != null)
                {
                    var stage = _stageHolder.CurrentStage;
                    await ShowAsync(stage.Screen, _popup, stage.StageCancellationToken);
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
