/*
 * Monster-book popup that loads one page scene per page of the book feature in the start response,
 * builds a page entry for each, and lets the player browse the pages and spend gems to feed the
 * dragon on the active page. Each feed click charges gems locally at once, then waits on a
 * one-slot semaphore, so collect requests and feeding animations run one at a time.
 * _collectCounter counts clicks still in progress, and the last one to finish re-enables the
 * controls and adopts the server's gem count. A free-spins or bonus win, the page's cancel action,
 * Close or Dispose set _cancelAllRequests, so queued clicks return without a request. A win then
 * closes the popup into the free-spins animation or the bonus game, while a one-shot timer with a
 * random delay replays the dragon idle animation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon.Slot163;
using TelmeRia.Slot.SlotCommon.Slot179;
using TelmeRia.Slot.SlotMarket;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Utils;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

namespace TelmeRia.Slot.Slot.Slot179.MonsterBook
{
    [SlotResource("slot/popups/monstersbook/scene.object")]
    internal partial class Slot179MonsterBookPopup : BaseSlotMarketPopup
    {
        /// <summary>
        /// {0} is the zero-based page index filled in by LoadBookPages.
        /// </summary>
        private const string PageFileName = "slot/popups/monstersbook/page{0}/page.object";
        private const string FeedFlyObjectName = "slot/popups/monstersbook/feed_fly.object";
        private const string WinFlyObjectName = "slot/popups/monstersbook/win_fly.object";
        private const string PagesHolderId = "pages";
        private const string EnergyCounterId = "energy_count_txt";
        private const string EnergyButtonLabelId = "energy_button_txt";
        private const string DragonLevelLabelId = "dragon_level_txt";
        private const string ProgressDragonId = "progress_dragon";
        private const string FeedProgressId = "feed_progress";
        private const string FeedButtonId = "feed_button";
        private const string FeedHolderId = "feed_holder";
        private const string FeedTargetId = "feed_target";
        private const string WinBoxId = "win_box";

        private Slot179Config _config;

        private IGameSession _gameSession;
        private IEventAggregator _eventAggregator;
        private IResourceFactory _resourceFactory;
        private ISlotMarketRequestHelper _requestHelper;
        private ActionLauncher _actionLauncher;
        private ActionActivator _feedActionActivator;
        private Slot125ActionActivatorProvider _actionActivatorProvider;
        private Slot179BookFlyingObjectActivator _feedFlyingObjectActivator;
        private Slot179BookFlyingObjectActivator _winFlyingObjectActivator;

        private ContainerNode _pagesHolder;
        private ControlNode _startFsAnimation;
        private BitmapTextNode _gemsText;
        private BitmapTextNode _winText;
        private BitmapTextNode _feedPriceText;
        private BitmapTextNode _dragonLevel;
        private ButtonNode _closeBtn;
        private ButtonNode _prevBtn;
        private ButtonNode _nextBtn;
        private ButtonNode _feedButton;

        private ControlNode _winBoxHolder;
        private ControlNode _outOfGemsTooltip;
        private ControlNode _tutorial;
        private ControlNode _feedProgressBarHolder;
        private ProgressBarNode _feedProgressBar;

        /// <summary>
        /// One entry per book page in page order; the index matches both the page{i} node id and
        /// the page file name.
        /// </summary>
        private readonly List<Slot179PageInfo> _pages = new List<Slot179PageInfo>();
        /// <summary>
        /// One slot: feed clicks queue here, so only one collect request and feeding sequence is in
        /// progress at a time.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        private GameTimer _idleTimer;
        private int _gemsCount;

        /// <summary>
        /// Page being shown; it can differ from _currentActivePageIndex, the page where feeding
        /// happens, while the player browses.
        /// </summary>
        private int _currentPageIndex;
        private int _currentActivePageIndex;
        /// <summary>
        /// Feed clicks started but not yet finished; whichever click brings it back to zero
        /// restores the controls.
        /// </summary>
        private int _collectCounter;
        /// <summary>
        /// Feeds left before the current dragon is full, set by InitFeedCounter and decremented per
        /// click.
        /// </summary>
        private int _feedCounter;
        /// <summary>
        /// When true, clicks waiting on the semaphore return without sending a request; set on a
        /// win, by the cancel action, and in Close and Dispose.
        /// </summary>
        private bool _cancelAllRequests;

        private bool _isOutOfGemsVisible;
        private bool _isTutorialActive;

        private bool IsCanceled => _cancelationToken.IsCancellationRequested;

        private Slot179PageInfo ActivePage => _pages[_currentActivePageIndex];

        private Slot179PageInfo CurrentPage => _pages[_currentPageIndex];

        private int PageCount => _pages.Count;

        public override double WinAmount { get; protected set; }

        public override bool IsBonusWin { get; protected set; }

        public override bool IsFreeSpinsWin { get; protected set; }

        public override CollectResponse LastCollectResponse { get; protected set; }

        public Slot179MonsterBookPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            _pagesHolder = _sceneObject.FindById<ContainerNode>(PagesHolderId);
            _startFsAnimation = _sceneObject.FindById<ControlNode>("start_fs");
            _gemsText = _sceneObject.FindById<BitmapTextNode>(EnergyCounterId);
            _winText = _sceneObject.FindById<BitmapTextNode>("win_text");
            _feedPriceText = _sceneObject.FindById<BitmapTextNode>(EnergyButtonLabelId);
            _dragonLevel = _sceneObject.FindById<BitmapTextNode>(DragonLevelLabelId);
            _outOfGemsTooltip = _sceneObject.FindById<ControlNode>("no_gems_popup");
            _tutorial = _sceneObject.FindById<ControlNode>("tutorial_arrow");
            _closeBtn = _sceneObject.FindById<ButtonNode>("btn_close_book");
            _prevBtn = _sceneObject.FindById<ButtonNode>("back_button");
            _nextBtn = _sceneObject.FindById<ButtonNode>("next_button");
            _feedButton = _sceneObject.FindById<ButtonNode>(FeedButtonId);
            _winBoxHolder = _sceneObject.FindById<ControlNode>(WinBoxId);
            _feedProgressBarHolder = _sceneObject.FindById<ControlNode>(ProgressDragonId);
            _feedProgressBar = _sceneObject.FindById<ProgressBarNode>(FeedProgressId);
        }

        public void Init(StartGameResponse startGame, MachineEnvironment machineEnvironment, ISlotMarketRequestHelper requestHelper, Slot179Config config, int gemsCount)
        {
            _gameSession = machineEnvironment.GameSession;
            _eventAggregator = machineEnvironment.EventAggregator;
            _resourceFactory = machineEnvironment.ResourceFactory;
            _requestHelper = requestHelper;
            _config = config;
            _gemsCount = gemsCount;

            _actionActivatorProvider = new Slot125ActionActivatorProvider(Game.FramePulse);
            _actionLauncher = new ActionLauncher(Game.FramePulse);
            _feedActionActivator = new ActionActivator(Game.FramePulse, null);

            var environment = (MultiEngineMachineEnvironment)machineEnvironment;

            _feedFlyingObjectActivator = new Slot179BookFlyingObjectActivator(_sceneObject, Game, machineEnvironment.ResourceFactory, environment.MultiReelEngines.ReelEngines, FeedFlyObjectName, FeedHolderId, FeedTargetId);
            _winFlyingObjectActivator = new Slot179BookFlyingObjectActivator(_sceneObject, Game, machineEnvironment.ResourceFactory, environment.MultiReelEngines.ReelEngines, WinFlyObjectName, "fly_holder", "fly_target");

            var book = startGame.SpinResponse.GetBookFeature();

            // The index is set first, but ActivePage and CurrentPage only work after
            // InitializePages fills _pages, so every later call here depends on that order.
            InitializeCurrentPageIndex(book);
            LoadBookPages(book);
            InitializePages(book);

            InitFeedCounter();

            UpdateGemsCount();
            UpdateActivePage();
            UpdateFeedProgress(ActivePage);
            UpdateFeedPrice(ActivePage);
            UpdateDragonLevel(ActivePage);

            ShowTutorial(startGame);
            UpdateWinText(0, 0);
            InitIdleTimer();

            Subscribe();
        }

        private int GetIdleAnimationTime()
        {
            var time = _config.MonsterBook.DragonIdleAnimationMinTime;
            var maxTime = _config.MonsterBook.DragonIdleAnimationMaxTime;

            // A fresh delay between the configured min and max is drawn each time the timer is
            // created or reset.
            return Monosyne.Ext.Utils.RandomUtils.Next(time, maxTime);
        }

        private void InitIdleTimer()
        {
            // The timer fires once; OnIdleAnimation resets it with a new random delay, so the idle
            // animation keeps recurring.
            _idleTimer = new GameTimer(GetIdleAnimationTime(), Game.FramePulse, GameTimer.TimerMode.Once);
            _idleTimer.Elapsed += OnIdleAnimation;
        }

        private void StartIdleTimer()
        {
            _idleTimer.Start();
        }

        private void StopIdleTimer()
        {
            _idleTimer?.Stop();
        }

        private void ResetIdleTimer()
        {
            _idleTimer.ResetTo(GetIdleAnimationTime());
        }

        private void LoadBookPages(BookItem book)
        {
            for (var i = 0; i < book.pages.Count; i++)
            {
                // One file per page count entry; a null result is skipped, but InitializePages
                // still creates an entry for that index.
                var node = _resourceFactory.Load<AbstractNode>(string.Format(PageFileName, i));

                if (node != null)
                {
                    // Zeroed so each page sits at the holder's origin.
                    node.TransformModel.Position = Vector2D.Zero;
                    _pagesHolder.AddChild(node);
                }
            }
        }

        private void InitializeCurrentPageIndex(BookItem book)
        {
            _currentPageIndex = book.currentPage;
            _currentActivePageIndex = book.currentPage;
        }

        private void InitFeedCounter()
        {
            // Example: a progress size of 10 with progress 7 gives 3, so the third feed click
            // locks every control until its feed finishes. At init, CurrentPage and ActivePage are
            // the same page.
            _feedCounter = CurrentPage.DragonProgressSize - CurrentPage.DragonProgress;
        }

        private void InitializePages(BookItem book)
        {
            for (var i = 0; i < book.pages.Count; i++)
            {
                // Finds the node with id page{i}, which belongs to a page loaded by LoadBookPages.
                var pageNode = _sceneObject.FindById<ControlNode>($"page{i}");
                var pageInfo = new Slot179PageInfo(i, book.pages[i], pageNode, _actionLauncher, _feedActionActivator, _actionActivatorProvider);
                _pages.Add(pageInfo);
            }
        }

        private void OnIdleAnimation()
        {
            // Only active pages play the idle animation; the timer is reset either way.
            if (CurrentPage.IsPageActive)
            {
                CurrentPage.StartIdleAnimation();
            }

            ResetIdleTimer();
        }

        private async void OnFeedButtonClicked()
        {
            // Clicks on a completed page do nothing and charge nothing.
            if (ActivePage.IsPageCompleted)
            {
                return;
            }

            // Checked against the local count, which earlier pending clicks have already reduced.
            // Example: with 100 gems and a price of 40, two clicks go through, leaving 20, and the
            // third shows the out-of-gems tooltip.
            if (_gemsCount == 0 || ActivePage.DragonFeedPrice > _gemsCount)
            {
                ShowOutOfGems();
                return;
            }

            // At zero the dragon will be full once the pending feeds land, so close, navigation
            // and feed all lock until a finishing click restores them.
            _feedCounter--;

            if (_feedCounter <= 0)
            {
                DisableCloseNavigationAndFeedButton(true);
            }

            _collectCounter++;
            HideTutorial();
            StopIdleTimer();
            // Charged before the request, so rapid clicks see the reduced count; a finishing click
            // later replaces it with the server value.
            SetAndUpdateGemsCount(_gemsCount - ActivePage.DragonFeedPrice);
            DisableCloseAndNavigation(true);

            await _semaphore.WaitAsync();
            DisableCloseAndNavigation(true);

            // A queued click after a win or cancel is dropped without a request. If it is the last
            // one, it restores the controls only when the page is not completed and the last
            // response held no win.
            if (_cancelAllRequests)
            {
                _semaphore.Release();
                _collectCounter--;

                if (_collectCounter == 0 && !ActivePage.IsPageCompleted && LastCollectResponse?.freeSpinsWin != true && LastCollectResponse?.bonusWin != true)
                {
                    StartIdleTimer();
                    DisableCloseNavigationAndFeedButton(false);
                    _cancelAllRequests = false;
                }

                return;
            }

            var response = await _requestHelper.CollectItemAsync<CollectResponse>(0, _cancelationToken);

            // A null response counts the click as done; the last one restores the controls unless
            // the popup was cancelled.
            if (response == null)
            {
                _collectCounter--;

                if (_collectCounter == 0 && !IsCanceled)
                {
                    StartIdleTimer();
                    DisableCloseNavigationAndFeedButton(false);
                    _cancelAllRequests = false;
                }

                _semaphore.Release();
                return;
            }

            // Cancelled while the request was in flight: the result is dropped without touching
            // the scene.
            if (IsCanceled)
            {
                _collectCounter--;
                _semaphore.Release();
                return;
            }

            LastCollectResponse = response;

            // A win ends feeding: queued clicks will be dropped, the server gem count is adopted
            // at once, and every control locks.
            if (response.freeSpinsWin || response.bonusWin)
            {
                _cancelAllRequests = true;
                HideOutOfGems();
                SetAndUpdateGemsCount(response.gemsCount);
                DisableCloseNavigationAndFeedButton(true);
            }

            // The |= keeps a win from an earlier click once it is set.
            IsBonusWin |= response.bonusWin;
            IsFreeSpinsWin |= response.freeSpinsWin;

            var oldWinAmount = WinAmount;
            // Example: a total of 500 and a collectWin of 200 make WinAmount 700, and the win text
            // counts from 500 to 700.
            WinAmount += response.collectWin;

            // The page runs the feed with these actions: the progress action refreshes the bar,
            // price and level, and the win action counts up the text. When run, the cancel action
            // sets _cancelAllRequests and adopts the server gem count, while OnNewDragonActivated
            // resets the feed counter.
            await ActivePage.FeedDragonAsync(response.collectWin, GetProgressUpdateAction(), GetWinUpdateAction(response.collectWin, oldWinAmount), GetCancelAction(response.gemsCount), OnNewDragonActivated, _feedFlyingObjectActivator, _winFlyingObjectActivator);

            _collectCounter--;

            // Only the last feed still waiting restores the controls and applies the server gem
            // count, which replaces the local one, unless a win is closing the book.
            if (_collectCounter == 0 && !response.freeSpinsWin && !IsBonusWin)
            {
                StartIdleTimer();
                DisableCloseNavigationAndFeedButton(false);
                SetAndUpdateGemsCount(response.gemsCount);
                _cancelAllRequests = false;
            }

            // Closing starts while the semaphore is still held, so a queued click only proceeds
            // after this point and then sees _cancelAllRequests.
            if (response.freeSpinsWin)
            {
                ClosePopupBeforeFreeSpins();
            }
            else if (IsBonusWin)
            {
                ClosePopupBeforeBonusGame();
            }

            _semaphore.Release();
        }

        private void OnNewDragonActivated()
        {
            InitFeedCounter();
        }

        private AbstractIntervalAction GetProgressUpdateAction()
        {
            // Reads ActivePage when the action runs, not when it is created.
            void Action()
            {
                UpdateFeedProgress(ActivePage);
                UpdateFeedPrice(ActivePage);
                UpdateDragonLevel(ActivePage);
            }

            return new FuncIntervalAction(Action);
        }

        private AbstractIntervalAction GetWinUpdateAction(double winAmount, double oldWinAmount)
        {
            void Action()
            {
                // The cast to long drops any fractional part of the amounts.
                UpdateWinText((long)winAmount, (long)oldWinAmount);
            }

            return new FuncIntervalAction(Action);
        }

        private AbstractIntervalAction GetCancelAction(int gemsCount)
        {
            void Action()
            {
                _cancelAllRequests = true;
                DisableCloseNavigationAndFeedButton(true);
                SetAndUpdateGemsCount(gemsCount);
            }

            return new FuncIntervalAction(Action);
        }

        private void ShowTutorial(StartGameResponse startGame)
        {
            // Shown only if gems suffice for a card; navigation stays locked until the first feed
            // click hides the tutorial.
            if (startGame.SpinResponse.IsTutorialActive && _requestHelper.IsEnoughGemsToBuyCard(_gemsCount))
            {
                DisableNavigation(true);
                _isTutorialActive = true;
                _tutorial.PostStateMachineEvent("show");
            }
        }

        private void HideTutorial()
        {
            if (_isTutorialActive)
            {
                DisableNavigation(false);
                _isTutorialActive = false;
                _tutorial.PostStateMachineEvent("hide");
            }
        }

        private void ShowOutOfGems()
        {
            // A repeated show is ignored while the tooltip is already up.
            if (_isOutOfGemsVisible)
            {
                return;
            }

            DisableFeedButton(true);
            DisableNavigation(true);
            _isOutOfGemsVisible = true;
            _outOfGemsTooltip.PostStateMachineEvent("show");
        }

        private void HideOutOfGems()
        {
            DisableFeedButton(false);
            DisableNavigation(false);
            _isOutOfGemsVisible = false;
            _outOfGemsTooltip.PostStateMachineEvent("hide");
        }

        private void SetGemsCount(int count)
        {
            _gemsCount = count;
            _eventAggregator.SendMessage(new Slot163Events.GemsCountChanged(count));
        }

        private bool IsLastBonus()
        {
            if (LastCollectResponse == null)
            {
                return false;
            }

            // Only a bonus win whose game id matches the configured last bonus counts; in that
            // case UpdateGemsCount leaves the gem text unchanged.
            return LastCollectResponse.bonusWin && LastCollectResponse.bonusGameId == _config.MonsterBook.LastBonusGameId;
        }

        private void UpdateGemsCount()
        {
            if (!IsLastBonus())
            {
                _gemsText.TextRenderer.Text = _gemsCount.ToCommaSeparatedString();
            }
        }

        private void SetAndUpdateGemsCount(int count)
        {
            SetGemsCount(count);
            UpdateGemsCount();
        }

        private void UpdateWinText(long winAmount, long oldWinAmount)
        {
            // Shows the old total first, then counts to old plus new alongside the win box
            // animation. Example: old 500 with a win of 200 shows 500 and counts up to 700.
            _winText.TextRenderer.Text = oldWinAmount.ToCommaSeparatedString();

            if (winAmount > 0)
            {
                var animateNode = _winText.GetAnimateTextLabelDigitActionV3(oldWinAmount + winAmount, _config.MonsterBook.WinCountingTime);
                var animation = _winBoxHolder.GetAnimation("anim");
                var action = new ParallelInterval(animateNode, animation);

                _actionActivatorProvider.StartAction(action);
            }
        }

        private void UpdateFeedProgress(Slot179PageInfo page)
        {
            _feedProgressBar.Numeric.Min = 0;
            _feedProgressBar.Numeric.Max = page.DragonProgressSize;
            _feedProgressBar.Numeric.Value = page.DragonProgress;
        }

        private void UpdateFeedPrice(Slot179PageInfo page)
        {
            _feedPriceText.TextRenderer.Text = page.DragonFeedPrice.ToCommaSeparatedString();
        }

        private void UpdateDragonLevel(Slot179PageInfo page)
        {
            // Shown one higher than DragonId, so id 0 displays as 1.
            _dragonLevel.TextRenderer.Text = (page.DragonId + 1).ToString();
        }

        private void DisableClose(bool value)
        {
            _closeBtn.Disabled = value;
        }

        private void DisableNavigation(bool value)
        {
            _prevBtn.Disabled = value;
            _nextBtn.Disabled = value;
        }

        private void DisableFeedButton(bool isDisabled)
        {
            _feedButton.Disabled = isDisabled;
            _feedButton.PostStateMachineEvent(isDisabled ? "dis" : "up");
        }

        private void DisableCloseAndNavigation(bool value)
        {
            DisableClose(value);
            DisableNavigation(value);
        }

        private void DisableCloseNavigationAndFeedButton(bool value)
        {
            DisableClose(value);
            DisableNavigation(value);
            DisableFeedButton(value);
        }

        private void HideFeedButton(bool isHidden)
        {
            _feedButton.PostStateMachineEvent(isHidden ? "hide" : "up");
        }

        private void HideWinBox(bool isHidden)
        {
            _winBoxHolder.PostStateMachineEvent(isHidden ? "hide" : "show");
        }

        private void HideFeedProgressBar(bool isHide)
        {
            _feedProgressBarHolder.PostStateMachineEvent(isHide ? "hide" : "default");
        }

        private void UpdateActivePage()
        {
            // Clamps the index, so prev or next at either end cannot leave the page range.
            if (_currentPageIndex < 0)
            {
                _currentPageIndex = 0;
            }
            else if (_currentPageIndex >= PageCount)
            {
                _currentPageIndex = PageCount - 1;
            }

            // Only the current page stays visible.
            _pages.ForEach((page, index) => { page.SetVisible(index == _currentPageIndex); });

            var isPrevBtnActive = _currentPageIndex > 0;
            var isNextBtnActive = _currentPageIndex < PageCount - 1;

            // Each arrow is greyed and disabled at its end of the book.
            _prevBtn.PostStateMachineEvent(isPrevBtnActive ? "up" : "dis");
            _nextBtn.PostStateMachineEvent(isNextBtnActive ? "up" : "dis");
            _prevBtn.Disabled = !isPrevBtnActive;
            _nextBtn.Disabled = !isNextBtnActive;

            // Inactive pages hide the feed progress, the feed button and the win box.
            HideFeedProgressBar(!CurrentPage.IsPageActive);
            HideFeedButton(!CurrentPage.IsPageActive);
            HideWinBox(!CurrentPage.IsPageActive);

            UpdateFeedPrice(CurrentPage);
            UpdateFeedProgress(CurrentPage);
            UpdateDragonLevel(CurrentPage);
        }

        private void ClosePopupBeforeFreeSpins()
        {
            var fsAnimationAction = _startFsAnimation.GetAnimation("show");
            StartAnimationAndClosePopup(fsAnimationAction);
        }

        private void ClosePopupBeforeBonusGame()
        {
            // A zero-length action lets the bonus path share the close sequence with no animation.
            var action = new EmptyIntervalAction(0);
            StartAnimationAndClosePopup(action);
        }

        public override void Close()
        {
            // Stops any queued feed clicks; the session then takes the user level and status from
            // the last collect, if there was one.
            _cancelAllRequests = true;

            if (LastCollectResponse != null)
            {
                _gameSession.UpdateData(LastCollectResponse.userLevel, LastCollectResponse.userStatus);
            }

            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            StopIdleTimer();
            // Set before the semaphore is disposed and the activators stop, so a click still
            // queued is told to give up.
            _cancelAllRequests = true;
            _semaphore.Dispose();
            _actionLauncher.Dispose();
            _feedActionActivator.Stop();
            _actionActivatorProvider.Stop();
            _winFlyingObjectActivator.Stop();
            _feedFlyingObjectActivator.Stop();

            base.Dispose(disposing);
        }

        private void OnPrevButtonClicked()
        {
            // UpdateActivePage clamps the index and refreshes the arrows and controls.
            _currentPageIndex--;
            UpdateActivePage();
        }

        private void OnNextButtonClicked()
        {
            _currentPageIndex++;
            UpdateActivePage();
        }
    }
}
