using System;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;

namespace TelmeRia.Shared.Popups.Jackpot
{
    /// <summary>
    /// Opens the jackpot win popup TPopup with the win it is given (as a whole number of coins or
    /// as a value that is rounded) and completes when the popup closes.
    /// </summary>
    public class InnerJackpotPopupController<TPopup> : ControllerWithResultBase where TPopup : InnerJackpotPopupV3
    {
        private readonly SlotUiControlFactory _slotUiControlFactory;
        private readonly IStageHolder _stageHolder;
        private readonly long _winAmount;

        private TPopup _popup;

        public InnerJackpotPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, long winAmount)
        {
            _slotUiControlFactory = slotUiControlFactory;
            _stageHolder = stageHolder;
            _winAmount = winAmount;
        }

        public InnerJackpotPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, double winAmount)
            : this(slotUiControlFactory, stageHolder, (long) Math.Round(winAmount))
        {
        }

        /// <summary>
        /// A cancelled stage leaves the popup null, and OnStart then completes without showing it.
        /// </summary>
        protected override async Task OnInitializeAsync()
        {
            try
            {
                _popup = await _slotUiControlFactory.CreateAndInitializeAsync<TPopup>(_stageHolder.CurrentStage.StageCancellationToken);
                _popup.SetWin(_winAmount);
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
                    await stage.Screen.ShowModalPopupV3Async(_popup, stage.StageCancellationToken);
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
