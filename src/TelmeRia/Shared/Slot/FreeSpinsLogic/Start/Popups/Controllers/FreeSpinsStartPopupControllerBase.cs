/*
 * Runs the free spins start popup through the controller lifecycle. OnInitializeAsync creates the
 * popup on the current stage, sets its free spins count and lets the derived class choose the show
 * state. OnStart shows it modally and completes with Unit.Nothing when it closes, and OnDispose
 * disposes it. A cancellation at either step is swallowed, so the controller still completes.
 */
using System;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
using ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.Start.V3;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers
{
    /// <summary>
    /// Shows the free spins start popup with the spins this trigger gives, in the state the derived
    /// controller picks, and completes when it closes.
    /// </summary>
    public abstract class FreeSpinsStartPopupControllerBase : ControllerWithResultBase
    {
        private readonly SlotUiControlFactory _slotUiControlFactory;
        private readonly IStageHolder _stageHolder;
        private readonly FreeSpinStartDto _startFreeSpinDto;

        protected FreeSpinsStartPopupControllerBase(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder,
            FreeSpinStartDto startFreeSpinDto)
        {
            _slotUiControlFactory = slotUiControlFactory;
            _stageHolder = stageHolder;
            _startFreeSpinDto = startFreeSpinDto;
        }

        /// <summary>
        /// Set only when the factory returns. The derived class reads it in SetPopupShowState,
        /// which runs after the count has been set.
        /// </summary>
        protected StartFreeSpinsPopup Popup { get; private set; }

        protected abstract void SetPopupShowState();

        /// <summary>
        /// A cancelled stage leaves the popup null, and OnStart then completes without showing it.
        /// </summary>
        protected override async Task OnInitializeAsync()
        {
            try
            {
                Popup = await _slotUiControlFactory.CreateAndInitializeAsync<StartFreeSpinsPopup>(_stageHolder.CurrentStage.StageCancellationToken);
                // Only the amount is shown; the current count, the total and the mode id from the
                // data are not used here.
                Popup.SetFreeSpinsCount(_startFreeSpinDto.FreeSpinsAmount);
                SetPopupShowState();
            }
            catch (OperationCanceledException) { }
        }

        protected override async void OnStart()
        {
            try
            {
                if (Popup != null)
                {
                    var stage = _stageHolder.CurrentStage;
                    await stage.Screen.ShowModalPopupV3Async(Popup, stage.StageCancellationToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs in finally, so the controller completes whether the popup was shown, never
                // created or cancelled.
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
