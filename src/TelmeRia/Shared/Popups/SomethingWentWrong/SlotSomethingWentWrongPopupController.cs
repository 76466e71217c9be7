/*
 * Shows the restart-application popup modally on the current stage's screen and, once it closes,
 * sends SlotCanceled. Initialization captures the screen and builds the popup, start shows it, and
 * disposal disposes it.
 */
using System;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;
using ZALVETIA.Common.UserInterface.Factory;
using TelmeRia.Shared.Slot.Events;

namespace TelmeRia.Shared.Popups.SomethingWentWrong
{
    public class SlotSomethingWentWrongPopupController : ControllerWithResultBase
    {
        private readonly IScreenFactory _screenFactory;
        private readonly IStageHolder _stageHolder;
        private readonly IEventAggregator _eventAggregator;
        private ZALVETIA.Common.UserInterface.Popups.IGenericPopup _popup;

        public SlotSomethingWentWrongPopupController(IScreenFactory screenFactory, IStageHolder stageHolder, IEventAggregator eventAggregator)
        {
            _screenFactory = screenFactory;
            _stageHolder = stageHolder;
            _eventAggregator = eventAggregator;
        }

        protected override async Task OnInitializeAsync()
        {
            ViewContext = _stageHolder.CurrentStage.Screen;
            _popup = await _screenFactory.RestartApplicationPopup();
        }

        protected override async void OnStart()
        {
            try
            {
                // With no screen nothing is shown and SlotCanceled is not sent, but the finally
                // block still completes the controller.
                if (ViewContext == null)
                    return;

                var cancellationToken = _stageHolder.CurrentStage.StageCancellationToken;
                await ViewContext.ShowModalPopupV3Async<bool>(_popup, cancellationToken);

                // Only reached when the modal show finishes without being canceled.
                _eventAggregator.SendMessage<SlotEvents.SlotCanceled>();
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs on every exit path, including the early return and a canceled show, so the
                // controller always reports completion.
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
