/*
 * Farm market popup with two pages, the farm (id 0) and the market (id 1), switched by the farm
 * and market buttons. SetEnvironments has to run before Init. Init then reads the drop count and
 * builds both pages, the header, the animators and the navigation from a
 * Slot185FarmMarketPopupInfo. Farm clicks only lock the card and raise BuyItemClicked or
 * CollectItemClicked, while the public BuyItem and CollectItem apply results to the view. Market
 * clicks call the request helper directly and close the popup into a bonus when the response says
 * so. ClosePopup cancels the shared token and broadcasts whether any farm item is still ready to
 * harvest.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using ZALVETIA.Common.UserInterface.Popups;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.Slot.Slot185.FarmMarket.Events;
using TelmeRia.Slot.Slot.Slot185.FarmMarket.Farm;
using TelmeRia.Slot.Slot.Slot185.FarmMarket.Market;
using TelmeRia.Slot.SlotCommon.Slot163;
using TelmeRia.Slot.SlotMarket;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.UI;

namespace TelmeRia.Slot.Slot.Slot185.FarmMarket
{
    [SlotResource("slot/popups/farmarket/scene.object")]
    internal class Slot185FarmMarketPopup : BaseSlotMarketPopup
    {
        private IGameSession _gameSession;
        private IEventAggregator _eventAggregator;
        private CancellationTokenSource _cancellationTokenSource;
        private Slot185RequestHelperComponent _requestHelper;
        private MachineEnvironment _machineEnvironment;
        private int _delayAfterAllCardsOpened;
        
        private ButtonNode _closeBtn;
        private ButtonNode _farmBtn;
        private ButtonNode _marketBtn;
        private ButtonNode _outOfDropsCloseTooltipBtn;
        private BitmapTextNode _dropsText;
        private BitmapTextNode _winText;
        private ControlNode _farmMarket;
        private ControlNode _winBoxAnimation;
        private ControlNode _outOfDropsTooltip;
        private ControlNode _tutorial;
        private ControlNode _veggieHeader;
        private ControlNode _questionMarkIdleSound;
        private Slot125ActionActivatorProvider _actionActivatorProvider;
        
        /// <summary>
        /// Index into both _pages and _popupInfo.PageItems: 0 for the farm, 1 for the market.
        /// </summary>
        private int _currentPageId;
        private int _dropsCount;

        private bool _isOutOfCurrencyVisible;
        private bool _isTutorialActive;

        private Slot185FarmMarketPopupHeader _headerComponent;
        private CollectStoreItemBalanceUpdateAnimator _animator;
        private QueuedIdleStateAnimator _idleStateAnimator;
        
        private Slot185FarmPage _farmPage;
        private Slot185MarketPage _marketPage;
        
        private Slot185FarmMarketPopupInfo _popupInfo;
        /// <summary>
        /// The list position equals the page id only because the farm page is added before the
        /// market page in Init.
        /// </summary>
        private readonly List<AbstractSlotStorePage> _pages = new List<AbstractSlotStorePage>();

        public event Action<int, int> BuyItemClicked;
        public event Action<int, int> CollectItemClicked;
        public event Action CloseFarmMarket;
        public Action<double> UpdateBalance;
        public Action<CollectResponse> OnBonusEntered;

        public override double WinAmount { get; protected set; }
        public override bool IsBonusWin { get; protected set; }
        public override bool IsFreeSpinsWin { get; protected set; }
        public override CollectResponse LastCollectResponse { get; protected set; }

        private bool IsCanceled => _cancellationTokenSource.IsCancellationRequested;
        /// <summary>
        /// Indexes by position, so it depends on the farm-then-market insertion order.
        /// </summary>
        private AbstractSlotStorePage ActivePage => _pages[_currentPageId];
        private List<SlotStoreItemInfo> ActivePageInfo => _popupInfo.PageItems[_currentPageId];
        /// <summary>
        /// Picks the first page whose id differs from the current one; with two pages this is the
        /// other page.
        /// </summary>
        private AbstractSlotStorePage InactivePage => _pages.First(page => !(page.PageId == _currentPageId));

        private bool CanBuyVeggie => _popupInfo.PageItems[0].Any(x => x.ItemState == StoreItemState.CanBuy);
        /// <summary>
        /// Every farm item is cast to Slot185FarmPageItemInfo, so page 0 must hold only that type
        /// or the cast throws.
        /// </summary>
        private bool CanHarvestVeggie => _popupInfo.PageItems[0].Any(x => ((Slot185FarmPageItemInfo)x).ProgressState == FarmPageItemProgress.ReadyToCrop);
        private bool CanBuyBonus => _popupInfo.PageItems[1].Any(x => x.ItemState == StoreItemState.CanBuy);
        
        public Slot185FarmMarketPopup(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Must be called before Init, which reads _machineEnvironment for the idle animator's
        /// token.
        /// </summary>
        public void SetEnvironments(MachineEnvironment machineEnvironment, CancellationTokenSource cancellationTokenSource, Slot185RequestHelperComponent requestHelper, int delayAfterAllCardsOpened)
        {
            _machineEnvironment = machineEnvironment;
            _gameSession = machineEnvironment.GameSession;
            _eventAggregator = machineEnvironment.EventAggregator;
            _cancellationTokenSource = cancellationTokenSource;
            _requestHelper = requestHelper;
            _delayAfterAllCardsOpened = delayAfterAllCardsOpened;
        }

        public void Init(Slot185FarmMarketPopupInfo popupInfo)
        {
            _popupInfo = popupInfo;
            // Find returns null when no Drop currency is listed, and reading Quantity then throws,
            // so the info must include a Drop entry.
            _dropsCount = _popupInfo.Currencies.Find(item => item.Type == FarmCurrencyType.Drop).Quantity;
            _currentPageId = _popupInfo.CurrentPageId;
            // One idle animator is shared by both pages and is cleared whenever the page changes.
            _idleStateAnimator = new QueuedIdleStateAnimator(Game.FramePulse, _machineEnvironment.CancellationTokenSource.Token, 3000, 4000);
            _actionActivatorProvider = new Slot125ActionActivatorProvider(Game.FramePulse);

            var flyingVeggies = _farmMarket.FindById<ControlNode>("flying_veggies");
            _animator = new CollectStoreItemBalanceUpdateAnimator(Game.FramePulse, flyingVeggies, flyingVeggies.FindById<AbstractTextRendererNode>("crop_amount").TextRenderer, 750);

            // The order matters. Both pages must be in _pages before ActivePage and InactivePage
            // are read, and UpdateActivePage needs _currentPageId already set.
            InitializeFarm();
            InitializeMarket();

            InitializeActiveCards();
            InitializeInactiveCards();
            InitializeHeader(_veggieHeader, _popupInfo.Currencies);
            UpdateGemsCount();
        
            UpdateActivePage();
            UpdateActiveCards();
        
            // Resets the win text to 0 and also invokes UpdateBalance with 0.
            UpdateWinText(0);
            SubscribeNavigationButtons();
            ShowTutorial(_popupInfo.IsTutorialActive);

            MakeMarketButtonGlowIfShould();
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            _farmMarket = FindById<ControlNode>("farmarket");
            _questionMarkIdleSound = _farmMarket.FindById<ControlNode>("qm_idle");
            _dropsText = _farmMarket.FindById<BitmapTextNode>("drop_count");
            _winText = _farmMarket.FindById<BitmapTextNode>("win_text");
            _winBoxAnimation = _farmMarket.FindById<ControlNode>("anim_win_box");
            _tutorial = _farmMarket.FindById<ControlNode>("tutorial_arrow");
            _closeBtn = _farmMarket.FindById<ButtonNode>("close_btn");
            _marketBtn = _farmMarket.FindById<ButtonNode>("market_btn");
            _farmBtn = _farmMarket.FindById<ButtonNode>("farm_btn");
            _veggieHeader = _farmMarket.FindById<ControlNode>("veggie_header");
            _outOfDropsTooltip = _farmMarket.FindById<ControlNode>("no_drops_popup");
            _outOfDropsCloseTooltipBtn = _outOfDropsTooltip.FindById<ButtonNode>("cont_button");
        }

        private void SubscribeNavigationButtons()
        {
            // Page switches clear queued idle animations first, then restyle the close button and
            // the header for the new page.
            _closeBtn.Clicked += () => ClosePopup();

            _farmBtn.Clicked += () =>
            {
                _idleStateAnimator.Clear();
                _closeBtn.PostStateMachineEvent("up");
                _veggieHeader.PostStateMachineEvent("default");
                _currentPageId = 0;

                UpdateActivePage();
                // Leaving the market re-checks whether the market button should glow, and leaving
                // the farm does the same for the farm button.
                MakeMarketButtonGlowIfShould();
            };

            _marketBtn.Clicked += () =>
            {
                _idleStateAnimator.Clear();
                _veggieHeader.PostStateMachineEvent("market");
                _closeBtn.PostStateMachineEvent("up2");
                _currentPageId = 1;

                UpdateActivePage();
                MakeFarmButtonGlowIfShould();
            };

            _outOfDropsCloseTooltipBtn.Clicked += () => HideOutOfGems();
        }

        /// <summary>
        /// During the tutorial only the first farm card can be touched.
        /// </summary>
        private void DisableAllCardsExceptFirst()
        {
            _farmPage.SetTouchableForAllItems(false);
            _farmPage.SetItemTouchable(0, true);
        }

        /// <summary>
        /// Starts at 1 because card 0 is already touchable from the tutorial; with three prices,
        /// cards 1 and 2 are re-enabled.
        /// </summary>
        private void EnableCardsWhichWeCanBuy()
        {
            for (var i = 1; i < _requestHelper.GetCurrentPrices().Count; i++)
            {
                _farmPage.SetItemTouchable(i, true);
            }
        }

        private void ShowTutorial(bool isTutorialActive)
        {
            // The tutorial only appears when the info asks for it and the drops can buy a card.
            if (isTutorialActive && _requestHelper.IsEnoughGemsToBuyCard(_dropsCount))
            {
                DisableNavigation(true);
                DisableAllCardsExceptFirst();
                _isTutorialActive = true;
                _tutorial.PostStateMachineEvent("show");
            }
        }

        private void HideTutorial()
        {
            // The guard makes this safe to call on every card selection; TutorialPassed is sent
            // just once per shown tutorial.
            if (_isTutorialActive)
            {
                DisableNavigation(false);
                EnableCardsWhichWeCanBuy();
                _isTutorialActive = false;
                _tutorial.PostStateMachineEvent("hide");
                _eventAggregator.SendMessage(new SlotEvents.TutorialPassed());
            }
        }

        private void UnsubscribeCards()
        {
            _pages.ForEach(item => item.Dispose());
        }

        private void InitializeFarm()
        {
            _farmPage = new Slot185FarmPage(0, _idleStateAnimator, _questionMarkIdleSound);
            _farmPage.InitComponent(_farmMarket.FindById<ContainerNode>("page0"));
            _farmPage.ItemClicked += OnFarmItemClicked;

            _pages.Add(_farmPage);
        }

        private void InitializeMarket()
        {
            _marketPage = new Slot185MarketPage(1, _idleStateAnimator);
            _marketPage.InitComponent(_farmMarket.FindById<ContainerNode>("page1"));
            _marketPage.ItemClicked += OnMarketItemClicked;

            _pages.Add(_marketPage);
        }

        private void InitializeActiveCards()
        {
            ActivePage.SetTouchableForAllItems(true);
        }
        
        private void InitializeInactiveCards()
        {
            InactivePage.SetTouchableForAllItems(false);
        }

        private void InitializeHeader(ControlNode header, List<FarmCurrencyInfo> cardsList)
        {
            _headerComponent = new Slot185FarmMarketPopupHeader(header);
            cardsList.ForEach(card => _headerComponent.SetItemQuantity(card.Type, card.Quantity));
        }

        private void OnFarmItemClicked(int pageId, int itemId)
        {
            // Looks the item up in the active page's info. An item that is missing or not a farm
            // item is ignored.
            var itemInfo = ActivePageInfo.Find(item => item.ItemId == itemId) as Slot185FarmPageItemInfo;
            if (itemInfo == null)
            {
                return;
            }
            
            // A bought item ready to crop is collected, and a buyable item is bought. A
            // non-buyable item opens the out-of-drops tooltip only when its price exceeds the
            // drops, so with price 5 and 3 drops it shows, while with 8 drops nothing happens.
            // Other states do nothing.
            switch (itemInfo.ItemState)
            {
                case StoreItemState.WasBought when itemInfo.ProgressState == FarmPageItemProgress.ReadyToCrop:
                    SetEnableBySelectItem(itemId, false);
                    CollectItemClicked?.Invoke(pageId, itemId);
                    break;
                case StoreItemState.CanBuy: 
                    SetEnableBySelectItem(itemId, false);
                    BuyItemClicked?.Invoke(pageId, itemId);
                    break;
                case StoreItemState.CanNotBuy when itemInfo.ItemPrice > _dropsCount:
                    ShowOutOfCurrency();
                    break;
            }
        }

        private void SetEnableBySelectItem(int itemId, bool enable)
        {
            // The tutorial is hidden before the lock, so its own DisableNavigation(false) cannot
            // undo the lock that follows.
            HideTutorial();
            // With enable false this disables the clicked card, the close button and both page
            // buttons.
            ActivePage.SetItemTouchable(itemId, enable);
            DisableClose(!enable);
            DisableNavigation(!enable);
        }

        public void CollectItem(Slot185FarmPageItemInfo itemInfo, List<FarmCurrencyInfo> currencies, List<SlotStoreItemInfo> marketItemsInfo)
        {
            // Header quantities, the header crop animation and the market item states are applied
            // in the completion callback of the farm page's collect animation.
            _farmPage.CollectItem(itemInfo, _animator, _farmMarket, () =>
            {
                currencies.ForEach(card => _headerComponent.SetItemQuantity(card.Type, card.Quantity));
                _veggieHeader.PostStateMachineEvent($"{itemInfo.Type.String()}_crop");
                _marketPage.UpdatePageItemsState(marketItemsInfo);
            });

            // The market glow check runs immediately, using whatever page info is current at the
            // time.
            MakeMarketButtonGlowIfShould();
        }
        
        public void BuyItem(SlotStoreItemInfo itemInfo, int drops, double collectWin)
        {
            // The drop count is stored and broadcast first, so the text and card availability that
            // follow use the new value.
            SetDropsCount(drops);
            UpdateGemsCount();
            UpdateActiveCards();
            _farmPage.BuyItem(itemInfo);
            // The collect win becomes the popup's WinAmount and is pushed to the balance through
            // UpdateWinText.
            WinAmount = collectWin;
            UpdateWinText(WinAmount);
        }
        
        /// <summary>
        /// Locks the active page, the close button and the navigation; RestoreClickState undoes all
        /// three.
        /// </summary>
        public void PreventClicks()
        {
            ActivePage.PreventClicks();
            DisableClose(true);
            DisableNavigation(true);
        }

        public void RestoreClickState()
        {
            ActivePage.RestoreClickState();
            DisableClose(false);
            DisableNavigation(false);
        }

        private void ShowOutOfCurrency()
        {
            // The flag keeps repeated clicks from re-posting show; HideOutOfGems clears it.
            if (_isOutOfCurrencyVisible)
            {
                return;
            }
            
            // Only navigation is disabled, so the close button stays usable while the tooltip is
            // up.
            DisableNavigation(true);
            _isOutOfCurrencyVisible = true;
            _outOfDropsTooltip.PostStateMachineEvent("show");
        }

        private async void OnMarketItemClicked(int pageId, int itemId)
        {
            // All market cards are locked before the request. Nothing here re-enables them when
            // the response is null or carries no bonus win.
            _marketPage.SetTouchableForAllItems(false);
            var response = await _requestHelper.CollectItemOnPageAsync<FarmCollectResponse>(itemId, pageId, _cancellationTokenSource.Token);
            if (response == null)
            {
                return;
            }

            if (!response.bonusWin)
            {
                return;
            }

            // The popup closes, which cancels the token and disposes the pages, before the bonus
            // handler runs.
            ClosePopup();
            OnBonusEntered?.Invoke(response);
        }

        private void HideOutOfGems()
        {
            DisableNavigation(false);
            _isOutOfCurrencyVisible = false;
            _outOfDropsTooltip.PostStateMachineEvent("hide");
        }

        private void UpdateGemsCount()
        {
            _dropsText.TextRenderer.Text = _dropsCount.ToCommaSeparatedString();
        }

        private void UpdateActivePage()
        {
            // Drives the scene to the page0 or page1 state.
            _farmMarket.PostStateMachineEvent($"page{_currentPageId}");
            // Each page shows only the button that leads to the other page.
            UpdatePageButtonVisibility(_farmBtn, _currentPageId == 1);
            UpdatePageButtonVisibility(_marketBtn, _currentPageId == 0);
            
            // Refreshes the shown page's cards from its info.
            ActivePage.UpdatePageItemsState(ActivePageInfo);
        }

        private void UpdatePageButtonVisibility(ButtonNode button, bool isVisible)
        {
            button.PostStateMachineEvent(isVisible ? "up" : "dis");
            button.Disabled = !isVisible;
        }

        private void MakeMarketButtonGlowIfShould()
        {
            // The market glows only while the farm page is showing and a bonus item is buyable;
            // otherwise no event is posted here.
            if (_currentPageId == 0 && CanBuyBonus)
            {
                _marketBtn.PostStateMachineEvent("up2");
            }
        }

        private void MakeFarmButtonGlowIfShould()
        {
            // The priority is harvest first (up3), then buy (up2), then plain up.
            if (CanHarvestVeggie)
            {
                _farmBtn.PostStateMachineEvent("up3");
                return;
            }

            if (CanBuyVeggie)
            {
                _farmBtn.PostStateMachineEvent("up2");
                return;
            }

            _farmBtn.PostStateMachineEvent("up");
        }

        private void UpdateActiveCards()
        {
            ActivePage.UpdateAvailabilityToBuy(ActivePageInfo);
        }
        
        private void UpdateWinText(double winAmount)
        {
            _winText.TextRenderer.Text = winAmount.ToCommaSeparatedString();

            // The win box animation plays only for a positive amount, but UpdateBalance is invoked
            // for every amount, including zero.
            if (winAmount > 0)
            {
                StartActionWithDelay(0, _winBoxAnimation.GetAnimation("show"));
            }

            UpdateBalance?.Invoke(winAmount);
        }

        private void StartActionWithDelay(int delay, AbstractIntervalAction animation, Action onDone = null)
        {
            // The trailing wait always lasts _delayAfterAllCardsOpened; the delay argument only
            // sets the wait before the animation.
            var afterDelay = new DelayAction(_delayAfterAllCardsOpened);
            afterDelay.Done += () =>
            {
                // onDone is skipped once the popup's token is cancelled.
                if (!IsCanceled)
                {
                    onDone?.Invoke();
                }
            };

            var actions = new AbstractIntervalAction []
            {
                new DelayAction(delay),
                animation,
                afterDelay
            };

            _actionActivatorProvider.StartAction(new SequenceInterval(actions));
        }

        private void DisableClose(bool value)
        {
            _closeBtn.Disabled = value;
        }

        private void DisableNavigation(bool value)
        {
            _farmBtn.Disabled = value;
            _marketBtn.Disabled = value;
        }

        private void ClosePopup()
        {
            // Pages are disposed and running actions stopped before the token is cancelled.
            UnsubscribeCards();
            _actionActivatorProvider.Stop();
            _cancellationTokenSource.Cancel();

            if (LastCollectResponse != null)
            {
                // Game session level and status are refreshed from the last collect, if there was
                // one.
                _gameSession.UpdateData(LastCollectResponse.userLevel, LastCollectResponse.userStatus);
            }

            CloseFarmMarket?.Invoke();
            // The harvest flag is computed from the page info at close time and tells the
            // component which button state to show.
            _eventAggregator.SendMessage(new MarketPopupCloseEvent(CanHarvestVeggie));
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The token source and the idle animator are released only on an explicit dispose.
                _cancellationTokenSource.Dispose();
                _idleStateAnimator.Dispose();
            }

            base.Dispose(disposing);
        }
        
        private void SetDropsCount(int count)
        {
            _dropsCount = count;
            // Other listeners learn the new gem count through GemsCountChanged.
            _eventAggregator.SendMessage(new Slot163Events.GemsCountChanged(count));
        }
    }
}
