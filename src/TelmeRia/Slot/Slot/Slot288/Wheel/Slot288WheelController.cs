/*
 * Runs the jackpot wheel popup for a won lock-it-link prize. Initialization creates the UI control
 * and hands its wheel transform to the facade. Start spins the facade toward the prize's jackpot
 * and multiplier, shows the popup, waits for the stop, plays the cursor animation for the
 * configured delay and then closes. A cancelled stage token ends either phase quietly, and Start
 * still completes with Unit afterwards.
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using Slots.Common.Helpers;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot245.LockItLink;
using TelmeRia.Slot.Wheel;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot288.Wheel
{
    public class Slot288WheelController : ControllerWithResultBase
    {
        private readonly SlotUiControlFactory _controlFactory;
        private readonly IStageHolder _stageHolder;
        private readonly Slot288WheelConfig _wheelConfig;
        private readonly Slot288WheelControllerFacade _wheelControllerFacade;
        private readonly Slot245LockItLinkModel _model;

        private Slot288WheelUiControl Wheel;

        public Slot288WheelController(SlotUiControlFactory controlFactory,
            IStageHolder stageHolder, Slot288WheelConfig wheelConfig, Slot288WheelControllerFacade wheelControllerFacade,
            Slot245LockItLinkModel model)
        {
            _controlFactory = controlFactory;
            _stageHolder = stageHolder;
            _wheelConfig = wheelConfig;
            _wheelControllerFacade = wheelControllerFacade;
            _model = model;
        }

        protected override async Task OnInitializeAsync()
        {
            try
            {
                var cancellationToken = _stageHolder.CurrentStage.StageCancellationToken;
                // If the stage is cancelled during creation, Wheel stays null, which OnDispose
                // tolerates through its null check.
                Wheel = await _controlFactory.CreateAndInitializeAsync<Slot288WheelUiControl>(cancellationToken);
                // Assigned before Initialize so the transform is already available to
                // GetWheelTransform, which returns this property.
                _wheelControllerFacade.WheelTransformModel = Wheel.WheelObject.TransformModel;
                _wheelControllerFacade.Initialize();
            }
            catch (OperationCanceledException)
            {
            }
        }

        protected override async void OnStart()
        {
            try
            {
                base.OnStart();

                var stage = _stageHolder.CurrentStage;

                _wheelControllerFacade.Start(_model.WonPrize.JackpotId, _model.WonPrize.JackpotMultiplier.Multiplier);

                // The popup is shown without awaiting, so the code below can wait on the wheel
                // stopping instead of on the popup.
                stage.Screen.ShowModalPopupV3Async(Wheel, stage.StageCancellationToken);

                await _wheelControllerFacade.WaitStopAsync().WithCancellation(stage.StageCancellationToken);
                Wheel.EnableCursorAsync(true, _stageHolder.CurrentStage.StageCancellationToken);
                // The cursor animation runs for WheelStopToWinDelay before being reset to its
                // default state.
                await Monosyne.GameTimer.Wait(_wheelConfig.WheelStopToWinDelay,
                    token: _stageHolder.CurrentStage.StageCancellationToken);
                Wheel.EnableCursorAsync(false, _stageHolder.CurrentStage.StageCancellationToken);

                Wheel.Close();
            }
            catch (OperationCanceledException)
            {
            }

            // Reached after a normal close and also after cancellation, so whoever awaits this
            // controller's result is released in both cases.
            Complete(Unit.Nothing);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            _wheelControllerFacade.Dispose();
            Wheel?.Dispose();
        }
    }
}
