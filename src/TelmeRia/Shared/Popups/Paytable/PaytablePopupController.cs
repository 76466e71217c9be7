using System;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;
using ZALVETIA.Common.UI.UserInterface.Popups.Paytable.V3;

namespace TelmeRia.Shared.Popups.Paytable
{
    /// <summary>
    /// Shows the slot's paytable on the current stage and completes when it is closed. The
    /// common paytable is the one of the slot's common popups (PaytableWithPromoPopup); a machine's
    /// controller sets its own Popup in OnInitializeAsync.
    /// </summary>
    public class PaytablePopupController : ControllerWithResultBase
    {
        public PaytablePopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder)
        {
            SlotUiControlFactory = slotUiControlFactory;
            StageHolder = stageHolder;
        }

        protected SlotUiControlFactory SlotUiControlFactory { get; }

        protected IStageHolder StageHolder { get; }

        /// <summary>
        /// The popup to show; left null when the stage was cancelled, and then nothing is shown.
        /// </summary>
        protected PaytablePopup Popup { get; set; }

        protected override async Task OnInitializeAsync()
        {
            try
            {
                Popup = await SlotUiControlFactory.CreateAndInitializeAsync<PaytableWithPromoPopup>(StageHolder.CurrentStage.StageCancellationToken);
            }
            catch (OperationCanceledException) { }
        }

        protected override async void OnStart()
        {
            try
            {
                if (Popup != null)
                {
                    var stage = StageHolder.CurrentStage;
                    await stage.Screen.ShowPopupV3Async(Popup, stage.StageCancellationToken);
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
            Popup?.Dispose();
        }
    }
}
