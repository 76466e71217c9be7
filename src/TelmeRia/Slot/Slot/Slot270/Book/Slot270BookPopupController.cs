/*
 * Runs the book popup. Players spend gems, shown as watermarks, to open cards on pages; each
 * opened card may pay coins, start free spins or grant a pick again. ShowBookPopupAsync loads book
 * data, restores the cards already opened on every page, wires the navigation and selection
 * handlers, and shows the popup modally. Each pick goes to the server through
 * CollectItemOnPageAsync, and the reply drives animations, balance and footer updates. A free
 * spins or completed-page win rewrites the current spin response and restarts the game state
 * machine with it. Pick again halves the shown coin prize at first and then, for one pick, lets
 * cards be opened regardless of price.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot270.Book.Popups;
using TelmeRia.Slot.Slot.Slot270.Configs;
using TelmeRia.Slot.Slot.Slot270.StickyWatermarks;
using TelmeRia.Slot.Slot.Slot270.SwapIconsFeature;
using TelmeRia.Slot.SlotMarket;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using Slots.Common.Utils.Extensions;
using Slots.V1;
using Slots.V3;
using Slots.V3.Builder;
using Slots.V3.Common.ContentView;
using Slots.V3.Utils;
using Slots.V3.Widgets.ProgressBar;
using Slots.V3.Widgets.Text;
using XLog;

namespace  TelmeRia.Slot.Slot.Slot270.Book {
    internal class Slot270BookPopupController
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("Slot270BookPopupController");
        
        private readonly IStageHolder _stageHolder;
        private readonly SlotUiControlFactory _factory;
        private readonly Slot270BookDataProvider _bookDataProvider;
        private readonly ISlotMarketRequestHelper _requestHelper;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IStickyWatermarkController _stickyWatermarkController;
        private readonly IGameSession _gameSession;
        private readonly ISpinStopFooter _footer;
        private readonly Slot270SwapIconsFeatureDataProvider _swapDataProvider;
        private readonly Slot270SwapIconsFeaturePanelController _featurePanelController;
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly Slot270CompletePagePopupController _completePagePopupController;
        private readonly Slot270FreeSpinsModeIdConfig _modeIdConfig;
        private readonly Slot270MultiEngineFakeReelsController _fakeReelsController;
        private readonly IAverageBetCorrector _averageBetCorrector;
        
        /// <summary>
        /// Card indexes of the current page, built once from the current page's card count and
        /// reused to find unopened cards.
        /// </summary>
        private List<int> _cardIndexList; 
        /// <summary>
        /// Opened cards per page, indexed by page position. It is filled from server data and then
        /// grows with each successful pick.
        /// </summary>
        private List<List<Slot270BookItem>> _selectedCardIndexList;
        private Slot270BookPopup _bookPopup;
        private BookItem _bookData;
        private int _currentPageIndex;
        /// <summary>
        /// Holds the last page index rather than the number of pages; for example, 5 pages give 4.
        /// </summary>
        private int _pagesCount;
        /// <summary>
        /// The gem balance used to check card prices. It is replaced by the server's gemsCount
        /// after every pick.
        /// </summary>
        private int _watermarkBalance;
        /// <summary>
        /// True while a pick-again win is pending. While it is set, price checks are skipped and
        /// all cards are unlocked.
        /// </summary>
        private bool _isPickAgainEnabled;
        /// <summary>
        /// The sum of coin wins collected while this popup is open; the footer shows this total
        /// rather than the latest win.
        /// </summary>
        private double _watermarkWinAmount;


        public Slot270BookPopupController(
            IStageHolder stageHolder,
            SlotUiControlFactory factory,
            Slot270BookDataProvider bookDataProvider,
            ISlotMarketRequestHelper requestHelper,
            IResponseProvider<SpinResponse> responseProvider,
            IStickyWatermarkController stickyWatermarkController,
            IGameSession gameSession,
            ISpinStopFooter footer,
            Slot270SwapIconsFeatureDataProvider swapDataProvider,
            Slot270SwapIconsFeaturePanelController featurePanelController,
            IGameStateMachine<SpinResponse> stateMachine,
            Slot270CompletePagePopupController completePagePopupController,
            Slot270FreeSpinsModeIdConfig modeIdConfig,
            Slot270MultiEngineFakeReelsController fakeReelsController,
            IAverageBetCorrector averageBetCorrector)
        {
            _stageHolder = stageHolder;
            _factory = factory;
            _bookDataProvider = bookDataProvider;
            _requestHelper = requestHelper;
            _responseProvider = responseProvider;
            _stickyWatermarkController = stickyWatermarkController;
            _gameSession =  gameSession;
            _footer = footer;
            _swapDataProvider = swapDataProvider;
            _featurePanelController = featurePanelController;
            _stateMachine = stateMachine;
            _completePagePopupController = completePagePopupController;
            _modeIdConfig = modeIdConfig;
            _fakeReelsController = fakeReelsController;
            _averageBetCorrector = averageBetCorrector;
        }


        /// <summary>
        /// A linked token source lets closing the popup cancel every pending step, and cancellation
        /// also detaches the navigation handlers. If book data cannot be loaded, the method logs
        /// and returns before the popup is shown. When super free spins follow free spins, it opens
        /// on the previous page; from page 0 the index -1 wraps to the last page. It then plays
        /// that page's completion sequence before enabling cards. The method finishes once the
        /// modal popup task completes.
        /// </summary>
        public async Task ShowBookPopupAsync(CancellationToken token)
        {
            var cts = CancellationTokenSource.CreateLinkedTokenSource(token);
            
            var mergedToken = cts.Token;
            mergedToken.ThrowIfCancellationRequested();

            var popup = await _factory.CreateAndInitializeAsync<Slot270BookPopup>(mergedToken);
            mergedToken.ThrowIfCancellationRequested();
            popup.OnClosed += _ => cts.Cancel();
            var cancellationTokenRegistration = mergedToken.Register(UnsubscribeNavigationButtonsClicked);

            _bookPopup = popup;
            _watermarkWinAmount = 0;
            var isSuperFreeSpinsAfterFreeSpins = _responseProvider.Current.IsSuperFreeSpinsAppear();

            var bookData = await _bookDataProvider.GetBookDataAsync();
            if (bookData == null)
            {
                Log.Error("Unable to get start game response: ");
                return;
            }
            mergedToken.ThrowIfCancellationRequested();
            
            InitializeCounters(bookData);
            SubscribeNavigateButtons();
            var pageId = isSuperFreeSpinsAfterFreeSpins ? CorrectPageId(_currentPageIndex - 1) : CorrectPageId(_currentPageIndex);  
            UpdateActivePage(pageId);

            // The modal popup is started but not awaited yet, so the animations and the
            // complete-page popup below run while it is on screen.
            var popupTask = _stageHolder.CurrentStage.Screen.ShowModalPopupV3Async(popup, mergedToken);

            if (isSuperFreeSpinsAfterFreeSpins)
            {
                await StartBeforeSuperFreeSpinsAnimationAsync(pageId);
            }

            if (IsPageCompleted(_responseProvider.Current.freeSpinModeId) && !isSuperFreeSpinsAfterFreeSpins)
                await _completePagePopupController.ShowPopupAsync("show", _responseProvider.Current.freeSpinModeId.ToString());
            
            popup.EnableItems();

            // Selection is subscribed only after the opening animations, so clicks that come
            // earlier are not routed to a pick.
            popup.Selected += selection => TryCollectItem(selection, mergedToken);

            mergedToken.ThrowIfCancellationRequested();
            await popupTask;
            UnsubscribeNavigationButtonsClicked();
            cancellationTokenRegistration.Dispose();
        }

        
        /// <summary>
        /// Selection events cannot await, so this async void wrapper runs the pick and drops only
        /// the cancellation raised when the popup closes mid-pick.
        /// </summary>
        private async void TryCollectItem(int selection, CancellationToken mergedToken)
        {
            try
            {
                await OnItemClicked(selection, mergedToken);
            }
            catch (OperationCanceledException)
            {
            }
        }

        
        /// <summary>
        /// Ignores disabled cards and cards already opened on this page. It shows the tooltip when
        /// the price is above the balance, unless pick again is active. Cards stay disabled during
        /// the server round trip and its animations. Order matters: the coin animation reads
        /// _isPickAgainEnabled before SwitchPricesStateEnabled clears it. A new pick-again win can
        /// then set the flag again for the next pick.
        /// </summary>
        private async Task OnItemClicked(int selection, CancellationToken mergedToken)
        {
            if (!_bookPopup.IsItemEnabled(selection)) return;
            if (_bookData.pages[_currentPageIndex].prizeDetails.Select(i => i.CardId).Contains(selection)) return;
            if (_bookData.pages[_currentPageIndex].cardPrices[selection] > _watermarkBalance && !_isPickAgainEnabled)
            {
                _bookPopup.ShowNotEnoughWatermarksTooltip(selection);
                return;
            }

            _bookPopup.DisableItems();
            
            // The page index is captured before the await, so the result is recorded on the page
            // the request was made for even if navigation changes _currentPageIndex meanwhile.
            var pageIndex = _currentPageIndex;
            var result = await _requestHelper.CollectItemOnPageAsync<Slot270CollectResponse>(selection, pageIndex, mergedToken);
            if (result == null) return;
            
            mergedToken.ThrowIfCancellationRequested();
            var cardType = GetCardType(result);
            _selectedCardIndexList[pageIndex].Add(new Slot270BookItem(selection, cardType, result.collectWin));
            
            SetTotalWatermarkCounters(result.gemsCount);

            // A completed-page mode id is left to the super free spins branch below, so ordinary
            // free spins run only for other mode ids.
            if (result.freeSpinsWin && IsPageCompleted(result.freeSpinModeId) == false)
                await FreeSpinActionsAsync(selection, result.freeSpinModeId, result.freeSpinsCount, result.freeSpinsMultiplier);

            if (result.collectWin > 0)
                await WinCoinsActionsAsync(selection, result.collectWin);

            if (_isPickAgainEnabled)
                SwitchPricesStateEnabled();

            if (IsPickAgainWon(result.CurrencyBalance))
                await StartPickAgainWinActionAsync(selection);

            if (IsPageCompleted(result.freeSpinModeId))
            {
                await SuperFreeSpinsWinActionAsync(result.freeSpinsCount, result.freeSpinModeId, result.progressiveStates);
            }

            _bookPopup.EnableItems();
        }


        /// <summary>
        /// The index is advanced first and pulled back without a redraw when it passes the last
        /// page; for example, with _pagesCount 4, a click on page 4 stays on 4.
        /// </summary>
        private void OnNextPageClicked()
        {
            _currentPageIndex++;
            if (_currentPageIndex > _pagesCount)
            {
                _currentPageIndex = _pagesCount;
                return;
            }
            UpdateActivePage(_currentPageIndex);
        }
        
        
        private void OnPreviousPageClicked()
        {
            _currentPageIndex--;
            if (_currentPageIndex < 0)
            {
                _currentPageIndex = 0;
                return;
            }
            UpdateActivePage(_currentPageIndex);
        }


        /// <summary>
        /// Recomputes pick-again state from the page's opened cards before drawing. A page counts
        /// as completed when its opened-card count equals its card count, for example 6 of 6.
        /// </summary>
        private void UpdateActivePage(int pageIndex)
        {
            var page = _bookData.pages[pageIndex];
            var isLocked = page.locked;
            var selectedItems = _selectedCardIndexList[pageIndex];
            var itemPrices = page.cardPrices;

            InitPickAgainRestore(selectedItems);

            _bookPopup.InitializeNavigateButtons(pageIndex, _pagesCount);
            
            var isPageCompleted = (selectedItems.Count == page.cardPrices.Count);
            _bookPopup.InitializePageState(pageIndex, isLocked, isPageCompleted);

            if (_isPickAgainEnabled)
                _bookPopup.UnlockAllCards();

            _bookPopup.SetItemsState(selectedItems);
            _bookPopup.SetItemsPrice(itemPrices);
        }
        
        
        /// <summary>
        /// Must run after _bookPopup is set, since it writes the watermark count to the popup and
        /// resets the footer win.
        /// </summary>
        private void InitializeCounters(BookItem bookData)
        {
            _bookData = bookData;
            _pagesCount = bookData.pages.Count - 1; 
            _currentPageIndex = bookData.currentPage;
            _watermarkBalance = _bookDataProvider.GemsCount;
            
            var itemsAmount = bookData.pages[_currentPageIndex].cardPrices.Count;
            _cardIndexList = new Range(0, itemsAmount - 1).ToList();

            ResetTotalWinField();
            SaveSelectedItems();
            _bookPopup.SetWatermarkCount(_watermarkBalance);
        }
        
        
        private void SetTotalWatermarkCounters(int count)
        {
            _bookPopup.SetWatermarkCount(count);
            _stickyWatermarkController.SetCurrentProgress(count);
            _watermarkBalance = count;
        }


        /// <summary>
        /// Shows the free spins prize, waits for the unlock animation and closes the book. It then
        /// resets the feature panel and starts free spins through a rewritten response. The average
        /// bet uses the mode id from the server, not the one corrected for the multiplier.
        /// </summary>
        private async Task FreeSpinActionsAsync(int cardId, int freeSpinsModeId, int freeSpinsCount, int freeSpinsMultiplier)
        {
            _bookPopup.SetFreeSpinItemState(cardId);
            await _bookPopup.UnlockItemAsync(cardId);
            _bookPopup.Close(); 
            
            ResetFreeSpinsPanel(); 
            var correctFreeSpinsModeId = GetCorrectFreeSpinsModeId(freeSpinsModeId, freeSpinsMultiplier);
            ChangeResponse(freeSpinsCount, correctFreeSpinsModeId);
            
            _averageBetCorrector.ManuallySetAverageBetId(freeSpinsModeId);
        }
        
        
        /// <summary>
        /// The completion animation plays first. The feature panel is restored from the first
        /// progressive state, and the spin response is rewritten. Fake reels and the average bet
        /// follow the new mode before the book closes.
        /// </summary>
        private async Task SuperFreeSpinsWinActionAsync(int freeSpinsCount, int freeSpinsModeId, List<ProgressiveState> progressiveStates)
        {
            await _bookPopup.RunCompletePageAnimationAsync();
            
            SetFreeSpinsPanel(progressiveStates, out var progressId);
            ChangeResponse(freeSpinsCount, freeSpinsModeId);
            UpdateFakeReels(progressId);
            _averageBetCorrector.SetAverageBetFromCurrentModeId();
            _bookPopup.Close();
        }


        /// <summary>
        /// With pick again active, a win of 1000 first appears as 500, unlocks and returns to
        /// "selected", then shows 1000 and unlocks again. Only the full amount is added to the
        /// coins, truncated to a whole number, and the footer shows the running total for this
        /// popup.
        /// </summary>
        private async Task WinCoinsActionsAsync(int cardId, double collectWin)
        {
            _watermarkWinAmount += collectWin;
            if (_isPickAgainEnabled)
            {
                _bookPopup.SetCoinsWinItemState(cardId, collectWin / 2);
                await _bookPopup.UnlockItemAsync(cardId);
                await _bookPopup.SetItemStateAsync(cardId, "selected");
            }
            
            _bookPopup.SetCoinsWinItemState(cardId, collectWin);
            await _bookPopup.UnlockItemAsync(cardId);
            UpdateUserBalance((long)collectWin);
            _footer.SetWin((long)_watermarkWinAmount, 0);
        }


        /// <summary>
        /// Hands the unopened cards to the popup to restore their price display, and ends pick
        /// again after the pick that used it.
        /// </summary>
        private void SwitchPricesStateEnabled()
        {
            var unopenedItemIndexesList = GetUnopenedItemIndexesList();
            _bookPopup.SwitchPricesStateEnabled(unopenedItemIndexesList);
            _isPickAgainEnabled = false;
        }


        /// <summary>
        /// Compares against the current page's opened cards, so it is meaningful only for the page
        /// being shown.
        /// </summary>
        private List<int> GetUnopenedItemIndexesList() 
        {
            var unopenedItemNumberList = new List<int>();
            foreach (var itemIndex in _cardIndexList)
            {
                var isCardOpened = _selectedCardIndexList[_currentPageIndex].Select(i => i.CardId).Contains(itemIndex);
                if (isCardOpened == false)
                    unopenedItemNumberList.Add(itemIndex);
            }
            return unopenedItemNumberList;
        }


        /// <summary>
        /// Unlocks every unopened card of the current page and sets the flag that lets the next
        /// pick ignore prices.
        /// </summary>
        private async Task StartPickAgainWinActionAsync(int cardId)
        {
            _bookPopup.SetPicAgainItemState(cardId);
            await _bookPopup.UnlockItemAsync(cardId);
            var unopenedItemIndexesList = GetUnopenedItemIndexesList();
            _bookPopup.UnlockCards(unopenedItemIndexesList);
            _isPickAgainEnabled = true;
        }

         
        /// <summary>
        /// Sets the new free spins as the current amount and adds them to the existing ones for the
        /// total; with 3 current and 10 won, CurrentFreeSpins becomes 10 and FreeSpins.Count 13.
        /// The response is marked as a scatter with zero free spins winnings and restarted through
        /// the state machine.
        /// </summary>
        private void ChangeResponse(int freeSpinsCount, int freeSpinModeId)
        {
            var response = _responseProvider.Current;

            var allFreeSpins = response.CurrentFreeSpins + freeSpinsCount;
            response.CurrentFreeSpins = freeSpinsCount;
            response.FreeSpins.Count = allFreeSpins;
            response.FreeSpinsAmount = 0.0;
            response.freeSpinModeId = freeSpinModeId;
            response.IsScatter = true;

            _stateMachine.DoStart(_responseProvider.Current);
        }


        private void UpdateFakeReels(int progressId)
        {
            _fakeReelsController.ManualUpdateFakeReels(progressId);
        }


        /// <summary>
        /// Each page's opened cards are stored at the position given by its pageId, which relies on
        /// page ids matching their position in the pages list.
        /// </summary>
        private void SaveSelectedItems()
        {
            _selectedCardIndexList = new List<List<Slot270BookItem>>();
            foreach (var page in _bookData.pages)
            {
                _selectedCardIndexList.Add(new List<Slot270BookItem>());
                foreach (var card in page.prizeDetails)
                {
                    _selectedCardIndexList[page.pageId].Add(new Slot270BookItem(card.CardId, card.PrizeType, card.PrizeValue));
                }
            }
        }
        
        /// <summary>
        /// Null or empty progressive states leave the panel untouched and report progress id 0.
        /// Otherwise only the first state is used.
        /// </summary>
        private void SetFreeSpinsPanel(List<ProgressiveState> progressiveStates, out int currentProgressId)
        {
            currentProgressId = 0;
            if (progressiveStates == null || progressiveStates.Count == 0) return;

            var firstProgress = progressiveStates.First();
            currentProgressId = _swapDataProvider.GetCurrentProgressIdFromProgress(firstProgress.currentProgress);
            var progress = _swapDataProvider.GetRemainToReachProgress(currentProgressId, firstProgress.currentProgress);
            _featurePanelController.RestoreFeaturePanel(currentProgressId, 0, progress);
        }
        
        
        private void ResetFreeSpinsPanel()
        {
            ResetTotalWinField();
            var remain = _swapDataProvider.GetRemainToReachProgress(0, 0);
            _featurePanelController.RestoreFeaturePanel(0, 0, remain);
        }

        /// <summary>
        /// When one response matches several prize types, the first check wins: pick again, then
        /// coins, then free spins.
        /// </summary>
        private string GetCardType(Slot270CollectResponse result)
        {
            if (IsPickAgainWon(result.CurrencyBalance)) return BookPrizeDetailsType.PickAgain.ToString();
            if (result.collectWin > 0) return BookPrizeDetailsType.Coins.ToString();
            if (result.freeSpinsWin) return BookPrizeDetailsType.FreeSpins.ToString();
            return BookPrizeDetailsType.Undefined.ToString(); 
        }


        private void UpdateUserBalance(long winAmount)
        {
            _gameSession.AddToCoins(winAmount);
        }
        
        private void ResetTotalWinField() => _footer.ResetWin();

        /// <summary>
        /// Pick again counts as won only when the first currency entry has a positive balance; an
        /// empty list gives false.
        /// </summary>
        private bool IsPickAgainWon(List<Currency> currencyBalanceList)
        {
            return currencyBalanceList.Count > 0 && currencyBalanceList.First().balance > 0;
        }
        
        /// <summary>
        /// A mode id counts as a completed page when it is one of the configured book super free
        /// spins mode ids.
        /// </summary>
        private bool IsPageCompleted(int freeSpinModeId) => _modeIdConfig.BookSuperFreeSpinsModeIdsList.Contains(freeSpinModeId);

        private int CorrectPageId(int pageId) => pageId == -1 ? _pagesCount : pageId;

        
        private void SubscribeNavigateButtons()
        {
            _bookPopup.NextPageClicked += OnNextPageClicked;
            _bookPopup.PreviousPageClicked += OnPreviousPageClicked;
        }


        private void UnsubscribeNavigationButtonsClicked()
        {
            _bookPopup.NextPageClicked -= OnNextPageClicked;
            _bookPopup.PreviousPageClicked-= OnPreviousPageClicked;
        }
        
        
        /// <summary>
        /// Pick again stays active for a page while any of its opened cards is a pick-again prize
        /// with a positive value.
        /// </summary>
        private void InitPickAgainRestore(List<Slot270BookItem> prizeMessages)
        {
            foreach (var prize in prizeMessages)
            {
                if (prize.CardType.ParseValuedEnum(BookPrizeDetailsType.Undefined) == BookPrizeDetailsType.PickAgain && prize.CardValue > 0)
                {
                    _isPickAgainEnabled = true;
                    return;
                }
            }
            _isPickAgainEnabled = false;
        }
        
        
        /// <summary>
        /// Any multiplier above 1 selects the configured double-multiplier mode; a multiplier of 1
        /// keeps the server's mode id.
        /// </summary>
        private int GetCorrectFreeSpinsModeId(int freeSpinsModeId, int freeSpinsMultiplier)
        {
            var doubleMultiplierModeId = _modeIdConfig.DoubleMultiplierModeId;
            var isX2Multiplier = freeSpinsMultiplier > 1;
            return isX2Multiplier ? doubleMultiplierModeId : freeSpinsModeId;
        }
        
        
        /// <summary>
        /// The page index selects the matching super free spins mode id, so the configured list
        /// needs an entry for every page.
        /// </summary>
        private Task StartBeforeSuperFreeSpinsAnimationAsync(int pageIndex)  // Imitating win action for starting super free spins (8) and start book animation
        {
            var progressiveStates = _responseProvider.Current.GetProgressiveStates().ToList();    
            var freeSpinModeId = _modeIdConfig.BookSuperFreeSpinsModeIdsList[pageIndex];
            
            return SuperFreeSpinsWinActionAsync(8, freeSpinModeId, progressiveStates);
        }
    }
}
