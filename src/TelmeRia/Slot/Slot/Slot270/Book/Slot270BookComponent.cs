/*
 * Opens the book popup through the popup controller, either from a click on the scene's "Button"
 * node or when the "Idle" response state is entered after a spin whose free-spin mode id is one of
 * the configured book or double-multiplier modes. Both paths go through ShowBookPopup, which shows
 * the popup only if the machine is idle, the denomination feature is active and autospins are off.
 * While the popup is open, the button's click handler is detached, and it is reattached when the
 * popup closes or is cancelled. Initialize must run before Unsubscribe, because Unsubscribe
 * detaches from the button that Initialize looks up.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot270.Configs;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.StagesBase;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot270.Book
{
    internal class Slot270BookComponent : SlotComponent
    {
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly Slot270BookPopupController _bookPopupController;
        private readonly IStageHolder _stageHolder;
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot270FreeSpinsModeIdConfig _modeIdConfig;
        private readonly IDenominationFeatureStateProvider _featureStateProvider;
        private readonly Common.Infra.ISlotStateProvider _slotStateProvider;
        private AbstractButtonNode _bookButton;
        public Slot270BookComponent(
            ISlotSceneProvider slotSceneProvider,
            Slot270BookPopupController bookPopupController,
            IStageHolder stageHolder,
            IGameStateMachine<SpinResponse> stateMachine,
            IResponseProvider<SpinResponse>  responseProvider,
            Slot270FreeSpinsModeIdConfig modeIdConfig,
            IDenominationFeatureStateProvider featureStateProvider,
            Common.Infra.ISlotStateProvider slotStateProvider)
        {
            _slotSceneProvider = slotSceneProvider;
            _bookPopupController = bookPopupController;
            _stageHolder = stageHolder;
            _stateMachine = stateMachine;
            _responseProvider = responseProvider;
            _modeIdConfig = modeIdConfig;
            _featureStateProvider = featureStateProvider;
            _slotStateProvider = slotStateProvider;
        }
        public override void Initialize()
        {
            base.Initialize();
            // The click handler is attached once here, not in Subscribe, but Unsubscribe removes
            // it together with the idle handler.
            _bookButton = _slotSceneProvider.SlotScene.FindById<AbstractButtonNode>("Button");
            _bookButton.Clicked += OnBookButtonClicked;
        }
        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.GetResponseState("Idle").Entered += OnIdleEntered;
        }
        public override void Unsubscribe()
        {
            _bookButton.Clicked -= OnBookButtonClicked;
            _stateMachine.GetResponseState("Idle").Entered -= OnIdleEntered;
            base.Unsubscribe();
        }
        /// <summary>
        /// This is async void because it is an event handler, so exceptions other than the
        /// cancellation caught inside ShowBookPopup are not observed by the state machine.
        /// </summary>
        private async void OnIdleEntered()
        {
            // If no previous response is recorded, this idle entry does not follow a spin, so the
            // mode check is skipped and no popup is shown.
            if (_responseProvider.Previous == null)
                return;

            var response = _responseProvider.Current;
            var currentMode = response.freeSpinModeId;
            
            // Any one match is enough: a mode id found in either book list, or equal to
            // DoubleMultiplierModeId, opens the popup.
            if (_modeIdConfig.BookSuperFreeSpinsModeIdsList.Contains(currentMode)
             || _modeIdConfig.BookFreeSpinsModeIdsList.Contains(currentMode)
             || _modeIdConfig.DoubleMultiplierModeId == currentMode)
            {
                await ShowBookPopup();
            }
        }
        private async void OnBookButtonClicked()
        {
            await ShowBookPopup();
        }
        private async Task ShowBookPopup()
        {
            // The early return is outside the try, so the finally block does not run and the click
            // handler is not added a second time.
            if (!IsFeatureEnabled())
                return;
            
            try
            {
                // Detaching for the duration of the popup stops repeated clicks from opening
                // overlapping popups; the idle-entry path is not blocked by this.
                _bookButton.Clicked -= OnBookButtonClicked;
                // The current stage's token ties the popup to that stage, so a stage transition
                // cancels it and ends in the catch below.
                var stageToken = _stageHolder.CurrentStage.StageCancellationToken;
                await _bookPopupController.ShowBookPopupAsync(stageToken);
            }
            catch (OperationCanceledException)
            {
                // Expected when stage transitions
            }
            finally
            {
                // Reattaching in finally restores the button after a normal close, a cancellation
                // or any other exception.
                _bookButton.Clicked += OnBookButtonClicked;
            }
        }

        /// <summary>
        /// All three conditions must hold. For example, an idle machine with autospins on returns
        /// false.
        /// </summary>
        private bool IsFeatureEnabled()
        {
            return _stateMachine.GetActiveState().Id == "Idle"
                   && _featureStateProvider.IsDenominationFeatureActive()
                   && !_slotStateProvider.IsAutospins;
        }
    }
}
