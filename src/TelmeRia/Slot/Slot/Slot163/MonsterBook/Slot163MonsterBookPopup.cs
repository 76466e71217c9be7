/*
 * Runs a monster book popup in which the player spends gems on cards of the server's current page.
 * Each click takes the price off the gem count at once, then sends a collect request, with a
 * one-slot semaphore letting only one request run at a time. Wins, bonus and free-spins flags add
 * up across collects. When the last pending collect ends, the popup either closes before a bonus
 * game or, once every card on the page is selected, fetches fresh start-game state and moves to
 * the next page. PostInitialize must run after the constructor and before any use, since the
 * pages, config and helpers are only set there; ClosePopup cancels the shared token, which every
 * await and delayed callback checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ZALVETIA.Common.UserInterface.Popups;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Infra;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Minigame.Minigame163.Configs;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.SlotCommon.Slot163;
using TelmeRia.Slot.SlotMarket;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Extensions;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Utils;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

namespace TelmeRia.Slot.Slot.Slot163.MonsterBook
{
    [SlotResource("slot/popups/monstersbook/scene.object")]
    internal class Slot163MonsterBookPopup : BaseSlotMarketPopup
    {
        /// <summary>
        /// Resource path handed to the flying-object activator for the reward that flies out of a
        /// won card.
        /// </summary>
        private const string FlyObjectName = "slot/popups/monstersbook/card_fly.object";

        private readonly GameSession _gameSession;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Cancelled in ClosePopup and disposed in Dispose; IsCanceled reads it after awaits and in
        /// delayed callbacks.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;

        private readonly GameComponent _closeBtn;
        private readonly GameComponent _prevBtn;
        private readonly GameComponent _nextBtn;
        private readonly GameComponent _gemsText;
        private readonly GameComponent _winText;
        private readonly ISoundPlayerWrapper _lockedPageSound;
        private readonly GameComponent _bookRoot;
        private readonly GameComponent _startFsAnimation;
        private readonly GameComponent _winBoxAnimation;
        private readonly GameComponent _outOfGemsTooltip;
        private readonly GameComponent _tutorial;

        /// <summary>
        /// With one slot, a click made while a collect is in flight waits here, so requests reach
        /// the server one at a time.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        private readonly List<Slot163PageInfo> _pages = new List<Slot163PageInfo>();
        /// <summary>
        /// Filled in the constructor from the number of children in the book's state machine;
        /// InitializePages then expects nodes page0 to page{count-1}.
        /// </summary>
        private readonly int _pageCount;

        private Slot163FlyingObjectActivator _flyingObjectActivator;
        private Slot125ActionActivatorProvider _actionActivatorProvider;

        private ISlotMarketRequestHelper _requestHelper;
        private Slot163Config _config;

        /// <summary>
        /// The page being shown, moved by the arrows and clamped in UpdateActivePage.
        /// </summary>
        private int _currentPageIndex;
        /// <summary>
        /// The server's current page. Only this page takes clicks and can be bought from, even
        /// while the player views another page.
        /// </summary>
        private int _currentActivePageIndex;
        private int _gemsCount;
        /// <summary>
        /// Number of clicked cards whose collect has not yet finished. Close and navigation come
        /// back only when it returns to zero.
        /// </summary>
        private int _collectCounter;
        /// <summary>
        /// Set on a free-spins win or on close. A click still waiting on the semaphore then returns
        /// without sending its request.
        /// </summary>
        private bool _cancelAllRequests;
        private bool _isOutOfGemsVisible;
        private bool _isTutorialActive;

        public override double WinAmount { get; protected set; }
        public override bool IsBonusWin { get; protected set; }
        public override bool IsFreeSpinsWin { get; protected set; }
        public override CollectResponse LastCollectResponse { get; protected set; }

        private bool IsCanceled => _cancellationTokenSource.IsCancellationRequested;
        private Slot163PageInfo ActivePage => _pages[_currentActivePageIndex];
        /// <summary>
        /// This compares PageId to the active index, which works because PageId equals each page's
        /// position in _pages.
        /// </summary>
        private IEnumerable<Slot163PageInfo> InactivePages => _pages.Where(page => page.PageId != _currentActivePageIndex);

        public Slot163MonsterBookPopup(ContainerNode node, GameSession gameSession, IEventAggregator eventAggregator)
          : base(node)
        {
            _gameSession = gameSession;
            _eventAggregator = eventAggregator;

            _bookRoot = FindById("book_main");
            _gemsText = _bookRoot.FindById("gems_count_txt");
            _winText = _bookRoot.FindById("win_text");
            _lockedPageSound = Shared.Utils.GetSoundWrapper(_bookRoot.FindById("album_locked"));
            _startFsAnimation = _bookRoot.FindById("start_fs");
            _winBoxAnimation = _bookRoot.FindById("anim_win_box");
            _outOfGemsTooltip = _bookRoot.FindById("no_gems_popup");
            _tutorial = _bookRoot.FindById("tutorial_arrow");

            _closeBtn = _bookRoot.FindById("btn_close_book");
            _prevBtn = _bookRoot.FindById("back_button");
            _nextBtn = _bookRoot.FindById("next_button");

            // One state-machine child is counted per page.
            _pageCount = _bookRoot.GetStateMachine().Children.Count;

            _cancellationTokenSource = new CancellationTokenSource();
        }

        public void PostInitialize(StartGameResponse startGame, MachineEnvironment machineEnvironment, ISlotMarketRequestHelper requestHelper, Slot163Config config, int gemsCount)
        {
            _requestHelper = requestHelper;
            _config = config;
            _gemsCount = gemsCount;

            // A direct cast, so any environment that is not a MultiEngineMachineEnvironment throws
            // InvalidCastException here.
            var multiEngineMachine = (MultiEngineMachineEnvironment)machineEnvironment;

            _flyingObjectActivator = new Slot163FlyingObjectActivator(
                _bookRoot,
                machineEnvironment.Game,
                machineEnvironment.ResourceFactory,
                multiEngineMachine.MultiReelEngines.ReelEngines,
                FlyObjectName,
                config);

            _actionActivatorProvider = new Slot125ActionActivatorProvider(machineEnvironment.Game.FramePulse);

            var book = startGame.SpinResponse.GetBookFeature();
            // Sets both the shown and the active index, so ActivePage is valid for the steps
            // below.
            InializeCurrentPageIndex(book);

            // InitializePages must come before InitializeCardStates and the touchable setup,
            // because those walk _pages.
            InitializePages(config);
            InitializeCardStates(book.pages);
            InitializeActiveCards();
            InitializeInactiveCards();

            UpdatePages(startGame.SpinResponse);
            UpdateGemsCount();
            UpdateActivePage();
            UpdateActiveCards();
            UpdateInactiveCards();
            UpdateWinText(0);
            SubscribeNavigationButtons();
            SubscribeCards();
            // Runs last so that, when the tutorial is on, it overrides the card and arrow
            // touchability set above.
            ShowTutorial(startGame);
        }

        private void SubscribeNavigationButtons()
        {
            _closeBtn.SubscribeOnClicked(ClosePopup);
            _prevBtn.SubscribeOnClicked(() =>
            {
                // The index may pass the first or last page here; UpdateActivePage clamps it back.
                _currentPageIndex--;
                UpdateActivePage();
            });
            _nextBtn.SubscribeOnClicked(() =>
            {
                _currentPageIndex++;
                UpdateActivePage();
            });
            _outOfGemsTooltip.FindById("cont_button").SubscribeOnClicked(HideOutOfGems);
        }

        private void SubscribeCards()
        {
            ActivePage.SubscribeCards(OnCardClicked);
        }

        private void DisableAllCardsExceptFirst()
        {
            ActivePage.DisableAllCardsExceptFirst();
        }

        private void ShowTutorial(StartGameResponse startGame)
        {
            // The tutorial shows only when the server flags it and the player can afford a card.
            if (startGame.SpinResponse.IsTutorialActive && _requestHelper.IsEnoughGemsToBuyCard(_gemsCount))
            {
                EnableNavigation(false);
                DisableAllCardsExceptFirst();
                _isTutorialActive = true;
                _tutorial.PostStateMachineEvent("show");
            }
        }

        private void HideTutorial()
        {
            if (_isTutorialActive)
            {
                EnableNavigation(true);
                // Restores touchability for every card on the active page, undoing
                // DisableAllCardsExceptFirst.
                InitializeActiveCards();
                _isTutorialActive = false;
                _tutorial.PostStateMachineEvent("hide");
            }
        }

        private void UnsubscribeCards()
        {
            ActivePage.UnsubscribeCards();
        }

        private void InializeCurrentPageIndex(BookItem book)
        {
            _currentPageIndex = book.currentPage;
            _currentActivePageIndex = book.currentPage;
        }

        private void InitializePages(Slot163Config config)
        {
            for (var i = 0; i < _pageCount; i++)
            {
                var page = _bookRoot.FindById($"page{i}");
                var monster = page.FindById("monster");
                var cards = CollectPageCards(page);
                var pageInfo = new Slot163PageInfo(i, page, monster, cards, config.MonsterBook.CardStates[i]);
                _pages.Add(pageInfo);
            }
        }

        /// <summary>
        /// Scans card_0, card_1 and so on until an id is missing, so a gap ends the scan. Each
        /// card's Id is its index on the page.
        /// </summary>
        private List<Slot163CardInfo> CollectPageCards(GameComponent page)
        {
            var result = new List<Slot163CardInfo>();
            var i = 0;
            while (true)
            {
                var card = page.FindById<ButtonNode>($"card_{i}");
                if (card == null)
                {
                    break;
                }

                var cardInfo = new Slot163CardInfo(i);
                // Runs before the card is stored, so its button node is set before any subscribe,
                // state or touch call reaches it.
                cardInfo.InitComponent(card);
                result.Add(cardInfo);
                i++;
            }

            return result;
        }

        private void InitializeCardStates(List<BookPage> pages)
        {
            _pages.ForEach(x => x.InitializeCardStates(pages));
        }

        private void InitializeActiveCards()
        {
            ActivePage.SetTouchable(true);
        }

        private void InitializeInactiveCards()
        {
            InactivePages.ForEach(x => x.SetTouchable(false));
        }

        private void UpdatePages(SpinResponse response)
        {
            var book = response.GetBookFeature();
            _pages.ForEach(x => x.UpdatePage(book));
        }

        /// <summary>
        /// The gems drop before the server replies: with 100 gems and a card priced 30, the text
        /// shows 70 at once. The server's count replaces it later.
        /// </summary>
        private async void OnCardClicked(Slot163CardInfo card)
        {
            // A price equal to the gem count is allowed.
            if (card.Price > _gemsCount)
            {
                ShowOutOfGems();
                return;
            }

            HideTutorial();

            // IsProcessing stops UpdateActiveCards from resetting this card's visual state while
            // its request is pending.
            card.IsProcessing = true;
            card.SetItemTouchable(false);

            // The count goes up before the wait. After two quick clicks it is 2; the first reply
            // takes it to 1 and the buttons stay disabled, and the second takes it to 0 and
            // enables them.
            _collectCounter++;
            SetGemsCount(_gemsCount - card.Price);
            UpdateGemsCount();

            UpdateActiveCards();
            EnableClose(false);
            EnableNavigation(false);

            await _semaphore.WaitAsync();

            if (_cancelAllRequests)
            {
                _semaphore.Release();
                return;
            }

            var response = await _requestHelper.CollectItemAsync<CollectResponse>(card.Id, _cancellationTokenSource.Token);
            if (response == null)
            {
                // On a null or cancelled response the pending count drops and the semaphore is
                // released, so later clicks can proceed and close is enabled again.
                _collectCounter--;
                if (_collectCounter == 0)
                {
                    EnableClose(true);
                    EnableNavigation(true);
                }

                _semaphore.Release();
                return;
            }

            // The popup is closing, so the buttons are not enabled again.
            if (IsCanceled)
            {
                _collectCounter--;
                _semaphore.Release();
                return;
            }

            // A free-spins win blocks the queued requests and takes the server's gem count at
            // once.
            if (response.freeSpinsWin)
            {
                _cancelAllRequests = true;
                SetGemsCount(response.gemsCount);
                UpdateGemsCount();
            }

            // These flags are OR-ed, so a bonus won by an earlier collect is kept.
            IsBonusWin |= response.bonusWin;
            IsFreeSpinsWin |= response.freeSpinsWin;
            LastCollectResponse = response;
            card.IsSelected = true;
            card.SelectedId = response.itemId;

            _collectCounter--;
            // Only the last pending collect applies the server's gem count and picks between
            // closing for the bonus and moving to the next page.
            if (_collectCounter == 0)
            {
                EnableClose(true);
                EnableNavigation(true);
                SetGemsCount(response.gemsCount);
                if (IsBonusWin)
                {
                    ClosePopupBeforeBonusGame();
                }
                else
                {
                    TryToSwitchToNextPage();
                }
            }

            // Released before the animations start, so the next queued click can send its request.
            _semaphore.Release();

            UpdateGemsCount();

            UpdateActiveCards();

            if (response.freeSpinsWin)
            {
                // This runs whatever the pending count is, because a free-spins win ends the
                // popup.
                ClosePopupBeforeFreeSpins();
            }

            WinAmount += response.collectWin;
            // Captures the running total at this point. With wins of 10 then 20, the two flights
            // end by showing 10 and then 30.
            var winAmountClosure = WinAmount;
            _flyingObjectActivator.Start(response.collectWin, card.RewardFlyHolder, () => UpdateWinText(winAmountClosure));

            card.PostItemStateMachineEvent("win");
        }

        /// <summary>
        /// A guard so that more unaffordable clicks do not post "show" again.
        /// </summary>
        private void ShowOutOfGems()
        {
            if (_isOutOfGemsVisible)
            {
                return;
            }

            EnableNavigation(false);
            _isOutOfGemsVisible = true;
            _outOfGemsTooltip.PostStateMachineEvent("show");
        }

        private void HideOutOfGems()
        {
            EnableNavigation(true);
            _isOutOfGemsVisible = false;
            _outOfGemsTooltip.PostStateMachineEvent("hide");
        }

        private void UpdateGemsCount()
        {
            _gemsText.GetFormattedTextLine().Text = _gemsCount.ToCommaSeparatedString();
        }

        /// <summary>
        /// Clamps the index: with 3 pages, an index of 3 becomes 2 and -1 becomes 0. Each arrow is
        /// shown and touchable only if there is a page in its direction.
        /// </summary>
        private void UpdateActivePage()
        {
            if (_currentPageIndex < 0)
            {
                _currentPageIndex = 0;
            }
            else if (_currentPageIndex >= _pageCount)
            {
                _currentPageIndex = _pageCount - 1;
            }

            _bookRoot.PostStateMachineEvent($"page{_currentPageIndex}");

            var prevEnabled = _currentPageIndex > 0;
            var nextEnabled = _currentPageIndex < _pageCount - 1;
            _prevBtn.PostStateMachineEvent(prevEnabled ? "up" : "dis");
            _nextBtn.PostStateMachineEvent(nextEnabled ? "up" : "dis");
            _prevBtn.SetIsTouchable(prevEnabled);
            _nextBtn.SetIsTouchable(nextEnabled);

            // The locked sound plays when the player views a page that is not the active one and
            // still has unselected cards.
            if (_currentPageIndex != _currentActivePageIndex && !_pages[_currentPageIndex].IsAllCardsSelected())
            {
                _lockedPageSound.Play();
            }
        }

        private void UpdateActiveCards()
        {
            ActivePage.UpdateActiveCards(_gemsCount);
        }

        private void UpdateInactiveCards()
        {
            InactivePages.ForEach(x => x.UpdateInactiveCards());
        }

        /// <summary>
        /// This does nothing unless every card on the active page is selected. It fetches fresh
        /// start-game state, reads the gem count from additional-items feature 0, plays the monster
        /// animation and then switches pages. A null response leaves the page as it is.
        /// </summary>
        private async void TryToSwitchToNextPage()
        {
            if (IsCanceled)
            {
                return;
            }

            if (!ActivePage.IsAllCardsSelected())
            {
                return;
            }

            var startGameResponse = await _requestHelper.GetStartGameResponseAsync();
            if (startGameResponse == null)
            {
                return;
            }

            var response = startGameResponse.SpinResponse;
            var gemsCount = response.GetAdditionalItemsFeature(0);
            SetGemsCount(gemsCount);

            var animation = ActivePage.GetMonsterAnimation();
            StartActionWithDelay((int)_config.MonsterBook.DelayForFinishAnimations, animation, () => SwitchToNextPage(response));
        }

        /// <summary>
        /// The win box animation is started only for a positive amount, so the call with 0 during
        /// setup leaves it alone.
        /// </summary>
        private void UpdateWinText(double winAmount)
        {
            _winText.GetFormattedTextLine().Text = winAmount.ToCommaSeparatedString();

            if (winAmount > 0)
            {
                StartActionWithDelay(0, _winBoxAnimation.GetAnimation("show"), null);
            }
        }

        /// <summary>
        /// Cards are unsubscribed before the index changes, because ActivePage looks the page up by
        /// index. After that it follows the same order as PostInitialize, and the new active page
        /// is subscribed last.
        /// </summary>
        private void SwitchToNextPage(SpinResponse response)
        {
            var book = response.GetBookFeature();

            UnsubscribeCards();
            InializeCurrentPageIndex(book);
            InitializeCardStates(book.pages);
            InitializeActiveCards();
            InitializeInactiveCards();
            UpdatePages(response);
            UpdateGemsCount();
            UpdateActivePage();
            UpdateActiveCards();
            UpdateInactiveCards();
            SubscribeCards();
        }

        /// <summary>
        /// Runs a sequence: wait for delay, play the animation, then wait DelayAfterAllCardsOpened.
        /// That last wait applies to every caller, the win box included. onDone runs only if the
        /// popup has not been closed by then.
        /// </summary>
        private void StartActionWithDelay(int delay, AbstractIntervalAction animation, Action onDone)
        {
            var doneAction = new DelayAction(_config.MonsterBook.DelayAfterAllCardsOpened);
            doneAction.Done += () =>
            {
                if (!IsCanceled)
                {
                    onDone?.Invoke();
                }
            };
            var action = new SequenceInterval(
                    new DelayAction(delay),
                    animation,
                    doneAction
                );

            _actionActivatorProvider.StartAction(action, null);
        }

        /// <summary>
        /// The out-of-gems tooltip is hidden and the page locked so nothing can be clicked while
        /// the free-spins intro plays.
        /// </summary>
        private void ClosePopupBeforeFreeSpins()
        {
            HideOutOfGems();
            EnableClose(false);
            EnableNavigation(false);
            ActivePage.SetTouchable(false);
            var animation = _startFsAnimation.GetAnimation("show");
            StartActionWithDelay((int)_config.MonsterBook.DelayForFinishAnimations, animation, () =>
            {
                ClosePopup();
            });
        }

        private void ClosePopupBeforeBonusGame()
        {
            EnableClose(false);
            EnableNavigation(false);
            var animation = ActivePage.GetMonsterAnimation();
            StartActionWithDelay((int)_config.MonsterBook.DelayForFinishAnimations, animation, () =>
            {
                ClosePopup();
            });
        }

        private void EnableClose(bool e)
        {
            _closeBtn.SetIsTouchable(e);
        }

        private void EnableNavigation(bool e)
        {
            _prevBtn.SetIsTouchable(e);
            _nextBtn.SetIsTouchable(e);
        }

        /// <summary>
        /// Cancelling the token makes in-flight awaits and pending delayed callbacks stop. Setting
        /// _cancelAllRequests does the same for clicks still waiting on the semaphore. The last
        /// collect's user level and status are passed to the session.
        /// </summary>
        private void ClosePopup()
        {
            UnsubscribeCards();

            _cancelAllRequests = true;
            _actionActivatorProvider.Stop();
            _flyingObjectActivator.Stop();
            _cancellationTokenSource.Cancel();

            if (LastCollectResponse != null)
            {
                _gameSession.UpdateData(LastCollectResponse.userLevel, LastCollectResponse.userStatus);
            }

            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _cancellationTokenSource.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Publishes GemsCountChanged so other listeners follow the count. The text is refreshed
        /// separately by UpdateGemsCount.
        /// </summary>
        private void SetGemsCount(int count)
        {
            _gemsCount = count;
            _eventAggregator.SendMessage(new Slot163Events.GemsCountChanged(count));
        }
    }

    /// <summary>
    /// Holds one page's nodes and cards, and a map from a won item id to the name of the state
    /// shown on the card's revealed side.
    /// </summary>
    internal class Slot163PageInfo
    {
        private readonly GameComponent _page;
        private readonly GameComponent _monster;
        private readonly IReadOnlyList<Slot163CardInfo> _cards;
        private readonly IReadOnlyDictionary<int, string> _cardStates;

        public int PageId { get; }

        public Slot163PageInfo(int pageId, GameComponent page, GameComponent monster, IReadOnlyList<Slot163CardInfo> cards, IReadOnlyDictionary<int, string> cardStates)
        {
            PageId = pageId;
            _page = page;
            _monster = monster;
            _cards = cards;
            _cardStates = cardStates;
        }

        public void SubscribeCards(Action<Slot163CardInfo> onClicked)
        {
            // The card itself goes into its own subscription so the handler knows which card was
            // clicked.
            _cards.ForEach(card => card.SubscribeItemClickAction(card, onClicked));
        }

        public void UnsubscribeCards()
        {
            _cards.ForEach(x => x.UnsubscribeItemClickAction());
        }

        public void SetTouchable(bool isTouchable)
        {
            _cards.ForEach(x => x.SetItemTouchable(isTouchable));
        }

        public void DisableAllCardsExceptFirst()
        {
            _cards.ForEach(x => x.SetItemTouchable(false));
            // LINQ First needs at least one unselected card on the page.
            _cards.First(x => !x.IsSelected).SetItemTouchable(true);
        }

        /// <summary>
        /// Prices are refreshed on all cards, but states only on cards that are not processing. A
        /// card too expensive to buy gets "dis" yet stays touchable, so a click still reaches the
        /// popup's handler and shows the out-of-gems tooltip.
        /// </summary>
        public void UpdateActiveCards(int gemsCount)
        {
            _cards.ForEach(x => x.SetPriceText(x.Price.ToCommaSeparatedString()));

            foreach (var card in _cards.Where(x => !x.IsProcessing))
            {
                card.PostItemStateMachineEvent("static");
                if (card.IsSelected)
                {
                    card.PostItemStateMachineEvent("static");
                }
                else if (card.Price > gemsCount)
                {
                    card.PostItemStateMachineEvent("dis");
                    card.SetItemTouchable(true);
                }
                else
                {
                    card.PostItemStateMachineEvent("up");
                }
            }

            _cards.Where(x => x.IsSelected).ForEach(UpdateSelectedCard);
        }

        /// <summary>
        /// On inactive pages affordability is not checked: unselected cards always show "up".
        /// </summary>
        public void UpdateInactiveCards()
        {
            foreach (var card in _cards)
            {
                card.SetPriceText(card.Price.ToCommaSeparatedString());
                card.PostItemStateMachineEvent(card.IsSelected ? "static" : "up");
                UpdateSelectedCard(card);
            }
        }

        /// <summary>
        /// A card's side is revealed only if its item id is in the state map; an unknown id leaves
        /// the side hidden.
        /// </summary>
        private void UpdateSelectedCard(Slot163CardInfo card)
        {
            if (!card.IsSelected)
            {
                return;
            }

            if (!_cardStates.ContainsKey(card.SelectedId))
            {
                return;
            }

            var state = _cardStates[card.SelectedId];
            card.SetItemCardSideHidden(false);
            card.PostItemSideStateMachineEvent(state);
        }

        public bool IsAllCardsSelected()
        {
            return _cards.All(x => x.IsSelected);
        }

        public void UpdatePage(BookItem book)
        {
            // The page is active when the server has unlocked it or every card on it is selected.
            // Its monster ends in "default" when the bonus is available and in "static" otherwise.
            var isBonusAvailable = !book.pages[PageId].locked;
            if (isBonusAvailable || IsAllCardsSelected())
            {
                _page.PostStateMachineEvent("active");
                _monster.PostStateMachineEvent("default");
                _monster.PostStateMachineEvent(isBonusAvailable ? "default" : "static");
            }
            else
            {
                _page.PostStateMachineEvent("dis");
                _monster.PostStateMachineEvent("static");
                _monster.PostStateMachineEvent("default");
            }
        }

        /// <summary>
        /// selectedCardIndexes and selectedCardIds are read in parallel. With indexes [2,5] and ids
        /// [11,14], card 5 is selected with SelectedId 14, and card 3 is unselected with SelectedId
        /// 0. cardPrices is indexed by card id, so it needs an entry for every card.
        /// </summary>
        public void InitializeCardStates(List<BookPage> pages)
        {
            var bookPage = pages[PageId];
            foreach (var card in _cards)
            {
                var index = bookPage.selectedCardIndexes.IndexOf(card.Id);
                card.Price = bookPage.cardPrices[card.Id];
                card.IsSelected = index >= 0;
                card.SelectedId = index < 0 ? 0 : bookPage.selectedCardIds[index];
                card.IsProcessing = false;
            }
        }

        public AbstractIntervalAction GetMonsterAnimation()
        {
            return _monster.GetAnimation("anim");
        }
    }
}
