/*
 * Creates the start-slot popup, shows it modally on the current stage's screen and then completes
 * with Unit.Nothing. Creation and the show both use the controller's own token source, which
 * disposal cancels.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common;
using Slots.Common.Controllers;
using Monosyne.Ext;
using ZALVETIA.Common.UI.UserInterface.Popups.StartSlot.V3;
using Slots.Common.StagesBase;

namespace TelmeRia.Shared.Popups.StartSlot
{
    public class ShowStartSlotPopupController : ControllerWithResultBase
    {
        protected readonly SlotUiControlFactory _slotUiControlFactory;
        private readonly IStageHolder _stageHolder;

        protected StartSlotPopup _popup;
        protected readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        public ShowStartSlotPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder)
        {
            _slotUiControlFactory = slotUiControlFactory;
            _stageHolder = stageHolder;
        }

        protected override async Task OnInitializeAsync()
        {
            try
            {
                _popup = await _slotUiControlFactory.CreateAndInitializeAsync<StartSlotPopup>(_cancellationTokenSource.Token);
                _popup.Init("default", true);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// A creation canceled earlier leaves _popup null, so the show is skipped and the
        /// controller completes straight away.
        /// </summary>
        protected override async void OnStart()
        {
            try
            {
                if (_popup != null)
                    await _stageHolder.CurrentStage.Screen.ShowModalPopupV3Async(_popup, _cancellationTokenSource.Token);
            }
            catch (OperationCanceledException) { }

			Complete(Unit.Nothing);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            _popup?.Dispose();
            // Canceling after disposing the popup signals any create or modal show still waiting
            // on this token to stop.
            _cancellationTokenSource.Cancel();
        }
    }
}
