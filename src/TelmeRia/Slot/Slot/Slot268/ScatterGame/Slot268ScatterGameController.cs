/*
 * Runs the scatter pick-one game: it shows a selector popup modally, waits for the player's
 * choice, sends the choice with the game id through the service facade, plays the highlight on the
 * chosen item, then closes the popup. The selection index also serves as the scatter item id. The
 * data provider turns that id into a free-spin amount, which is written into the current spin
 * response. Back navigation sends a slot-canceled event, but only while the popup is open.
 */
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using TelmeRia.Core;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.ServiceFacade;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Shared.Slot.SlotCommon.Slot268;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot268.ScatterGame
{
    public class Slot268ScatterGameController
    {
        private readonly IStageHolder _stageHolder;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly SlotUiControlFactory _slotUiControlFactory;
        private readonly Slot268ScatterGameDataProvider _scatterGameDataProvider;
        private readonly IFakeReelsController _fakeReelController;
        private readonly IEventAggregator _eventAggregator;
        private readonly IMachineServiceFacade _serviceFacade; 
        /// <summary>
        /// Sent with every scatter request, paired with the selection index.
        /// </summary>
        private readonly int _gameId;

        public Slot268ScatterGameController(
            IStageHolder stageHolder,
            IResponseProvider<SpinResponse> responseProvider,
            SlotUiControlFactory slotUiControlSlotUiControlFactory,
            Slot268ScatterGameDataProvider scatterGameDataProvider,
            IFakeReelsController fakeReelController,
            IEventAggregator eventAggregator,
            IMachineServiceFacade serviceFacade,
            int gameId)
        {
            _gameId = gameId;
            _slotUiControlFactory = slotUiControlSlotUiControlFactory;
            _scatterGameDataProvider = scatterGameDataProvider;
            _fakeReelController = fakeReelController;
            _stageHolder = stageHolder;
            _responseProvider = responseProvider;
            _serviceFacade = serviceFacade;
            _eventAggregator = eventAggregator;
        }

        public async Task PlayAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            var popup = await _slotUiControlFactory.CreateAndInitializeAsync<Slot268ScatterGameSelectorPopup>(token);
            // Cancellation is checked both before and after the popup is created, so a cancelled
            // stage never shows or subscribes to it.
            token.ThrowIfCancellationRequested();
            popup.OnNavigatedBack += OnPopupCancel;
            // This is not awaited yet. The modal task runs while the code waits for Selected, and
            // it is awaited only after Close.
            var popupTask = _stageHolder.CurrentStage.Screen.ShowModalPopupV3Async(popup, token);

            // FromEvent attaches and detaches through these two lambdas. The int it yields is the
            // clicked item's index.
            var selection = await TaskUtils.FromEvent<int>(e => popup.Selected += e,
                e => popup.Selected -= e, token);
            
            token.ThrowIfCancellationRequested();
            // The scatter response is not read here. The request must simply finish before the
            // highlight plays.
            await _serviceFacade.GetScatterAsync<ScatterMiniGameMessage, ScatterResponse>(ScatterRequestParams.FromSelection(selection, _gameId), token);
            
            await popup.HighlightSelectedItemAsync(selection, token);
            
            popup.Close();
            // The back handler is detached once the popup is closed, so it is attached only while
            // the popup is up.
            popup.OnNavigatedBack -= OnPopupCancel;
            await popupTask;

            StartFreeSpins(_scatterGameDataProvider.GetScatterItemById(selection));
        }

        private void OnPopupCancel()
        {
            _eventAggregator.SendMessage<SlotEvents.SlotCanceled>();
        }

        private void StartFreeSpins(Slot268ScatterItem scatterItem)
        {
            var spinResult = _responseProvider.Current;
            var freeSpinsCount = scatterItem.FreeSpinsAmount;
            
            spinResult.freeSpinModeId = scatterItem.Id;
            spinResult.CurrentFreeSpins = freeSpinsCount;
            spinResult.TotalFreeSpins = freeSpinsCount;
            // Example: an item with 10 spins sets current and total to 10 and FreeSpins.Count to
            // 9.
            spinResult.FreeSpins.Count = freeSpinsCount - 1;
            spinResult.FreeSpins.IsBegin = true;
            // Both messages carry the same count twice and zero for the other values. They are
            // sent without being awaited, and then the fake reels are refreshed.
            _eventAggregator.SendMessageAsync(new UpdateCount(freeSpinsCount, freeSpinsCount, 0));
            _eventAggregator.SendMessageAsync(new Recovery(freeSpinsCount, freeSpinsCount, 0d, 0, 0));
            _fakeReelController.UpdateFakeReels();
        }
    }
}
