/*
 * Runs the scatter game selection popup as a controller with a result. Initialization creates
 * TPopup through the UI factory, using the current stage's token, and fills it from the popup DTO.
 * OnStart shows the popup modally, waits for the player's pick, fetches scatter data for it and
 * plays the selection animation. After the close delay it closes the popup, sends a free spins
 * Started message built from the current spin response, and completes. Navigating back sends
 * SlotCanceled instead. If the stage token is cancelled, OnStart ends quietly without completing.
 */
using System;
using System.Threading.Tasks;
using ZALVETIA.Common.UserInterface.Popups;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.ScatterGameSelector;
using TelmeRia.Slot.Slot.Slot277.ScatterGame.Popups;
using Monosyne;
using Slots.Common;
using Slots.Common.Controllers;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Scatter;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot277.ScatterGame.PopupControllers
{
    public class Slot277ScatterGameSelectionPopupController<TPopup> : ControllerWithResultBase
        where TPopup : Slot277ScatterGameSelectionPopup
    {
        private readonly IStageHolder _stageHolder;
        private readonly IEventAggregator _eventAggregator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly SlotUiControlFactory _slotUiControlFactory;
        private readonly Slot277ScatterGameDataProvider _scatterDataProvider;
        private readonly Slot277ScatterGameConfig _scatterConfig;
        private readonly Slot277ScatterGamePopupDto _scatterGamePopupDto;
        /// <summary>
        /// Null until OnInitializeAsync finishes, and protected so that subclasses can reach the
        /// created popup.
        /// </summary>
        protected Slot277ScatterGameSelectionPopup _popup;

        public Slot277ScatterGameSelectionPopupController(
            IStageHolder stageHolder,
            IEventAggregator eventAggregator,
            IResponseProvider<SpinResponse> responseProvider,
            SlotUiControlFactory slotUiControlFactory,
            Slot277ScatterGameDataProvider scatterDataProvider,
            Slot277ScatterGameConfig scatterConfig,
            Slot277ScatterGamePopupDto scatterGamePopupDto)
        {
            _stageHolder = stageHolder;
            _slotUiControlFactory = slotUiControlFactory;
            _scatterDataProvider = scatterDataProvider;
            _scatterConfig = scatterConfig;
            _scatterGamePopupDto = scatterGamePopupDto;
            _eventAggregator = eventAggregator;
            _responseProvider = responseProvider;
        }

        protected override async Task OnInitializeAsync()
        {
            // Uses the token of the stage that is current when initialization runs.
            var token = _stageHolder.CurrentStage.StageCancellationToken;
            _popup = await _slotUiControlFactory.CreateAndInitializeAsync<TPopup>(token);
            _popup.Initialize(_scatterGamePopupDto);
        }

        protected override async void OnStart()
        {
            try
            {
                // If initialization did not create the popup, nothing is shown and Complete is
                // never called.
                if (_popup == null)
                    return;

                var currentStage = _stageHolder.CurrentStage;
                var token = currentStage.StageCancellationToken;

                // Not awaited here, so the selection steps below run while the popup is open. It
                // is awaited only after Close.
                var popupShowTask = currentStage.Screen.ShowModalPopupV3Async(_popup, token);

                _popup.OnNavigatedBack += CancelSlot;

                // No token is passed, so this waits until the player selects an item.
                var selectedItemIndex = await _popup.WaitItemSelectedAsync();

                var scatterData = await _scatterDataProvider.GetDataAsync(selectedItemIndex, token);

                await _popup.ShowSelectedAnimationAsync(scatterData, token);

                await GameTimer.Wait(_scatterConfig.ScatterPopupCloseDelay, token: token);

                _popup.Close();

                // Awaited after Close, so this finishes once the modal popup has been dismissed.
                await popupShowTask;

                // Unsubscribed once the selection is done, so navigating back later does not send
                // SlotCanceled.
                _popup.OnNavigatedBack -= CancelSlot;

                // Free spin counts and the mode id are read from the current spin response at this
                // moment.
                _eventAggregator.SendMessage(new Started(
                    _responseProvider.Current.CurrentFreeSpins,
                    _responseProvider.Current.TotalFreeSpins,
                    _responseProvider.Current.FreeSpinsAmount,
                    _responseProvider.Current.freeSpinModeId));

                // Completes with Unit.Nothing: the result only signals that the selection
                // finished.
                Complete(Unit.Nothing);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private void CancelSlot()
        {
            // Unsubscribes itself first, so a repeated back navigation sends SlotCanceled only
            // once.
            _popup.OnNavigatedBack -= CancelSlot;
            _eventAggregator.SendMessage<SlotCanceled>();
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // Null-conditional because the popup exists only if initialization created it.
            _popup?.Dispose();
        }
    }
}
