/*
 * Runs the crafting main page scene: it finds the scene's nodes by id, turns button clicks into C#
 * events, and plays animations by sending named events to each node's state machine.
 * InitializeComponents must fill the node fields before OnInitialize subscribes to their buttons.
 * Callers usually play the page intro with PlayIntroAnimationAsync, then the staggered button
 * intros with PlayIterativeAnimationAsync, and leave with PlayOutroAnimationAsync. Recommendation
 * mode shares the _recommendedState flag between SetRecommendedStateAsync, the touch-anywhere
 * handler and the outro. While that mode is active, the arrow and recommendation buttons are
 * unsubscribed and only a touch anywhere on screen restores them.
 */
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Input;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Crafting.Interfaces;
using Monosyne.Renderers;

namespace ZALVETIA.Common.UI.UserInterface.Crafting
{
    /// <summary>
    /// Binds the class to its scene file, whose node tree must contain every id that
    /// InitializeComponents looks up. Clicks are exposed as events, layout holders as properties,
    /// and each animatable node gets a pair of methods: one fire-and-forget, one awaitable.
    /// </summary>
    [SceneResource("Crafting/MainPage/screen.object")]
    public class CraftingMainPageUiControl : CraftingPageUiControlBase, IDotsNavigationUi, IIterativeIntroElement
    {
        #region Interface

        /// <summary>
        /// Raised by the arrow buttons with a signed step: +1 for the right arrow and -1 for the
        /// left one. This lets a listener add the argument straight to a page index.
        /// </summary>
        public event Action<int> NavigationButtonClicked;
        public event Action StorageButtonClicked;
        public event Action PanelInfoButtonClicked;
        public event Action PantrySelectButtonClicked;
        /// <summary>
        /// Raised only while the scroll buttons are subscribed. Its handler unsubscribes them
        /// before raising it, so a second click is ignored until recommendation mode ends.
        /// </summary>
        public event Action RecommendationButtonClicked;
        /// <summary>
        /// Has the same limit: once the recommendation button is clicked, this button stays
        /// unsubscribed until recommendation mode ends.
        /// </summary>
        public event Action GetIngredientsButtonClicked;

        /// <summary>
        /// Exposes the render-states node inside the background animation node, so outside code can
        /// place background content that moves with the background intro and outro.
        /// </summary>
        public ContainerNode BackgroundHolder => _backgroundContainer;

        /// <summary>
        /// Returns the container inside the truck animation node, so page content placed here moves
        /// with the truck enter and exit animations.
        /// </summary>
        public ContainerNode PageContentPlaceholder => _truckContainer;

        public ControlNode PageSpecialPlaceholder => _specialPlaceholder;

        public ContainerNode ProgressBarHolder => _progressBarHolder;

        /// <summary>
        /// Exposes the items holder under the outer panel's formula node. The panel holds a second
        /// formula holder of its own, which this property does not return.
        /// </summary>
        public Monosyne.Scene.V3.Layout.LinearLayoutGroupNode FormulaArea => _itemsHolder;

        #endregion

        #region Private fields/constants

        /// <summary>
        /// True from SetRecommendedStateAsync until the first touch after it.
        /// PlayOutroAnimationAsync reads it to decide whether the character states also need their
        /// outro.
        /// </summary>
        private bool _recommendedState;

        /// <summary>
        /// Time value passed to GameTimer.Wait before each button intro in
        /// PlayIterativeAnimationAsync. Each enabled button adds one more wait, which sets how far
        /// apart the intros start.
        /// </summary>
        private const int ButtonIntroDelay = 300;

        #endregion

        /// <summary>
        /// Gates every timer state change in UpdateTimerMainStateAsync. While it is false, the
        /// intro and outro leave the timer node untouched.
        /// </summary>
        private bool _isFeatureEndTimerVisible;

        #region Components

        /// <summary>
        /// These node references stay null until InitializeComponents resolves them from the scene
        /// object. Any method that uses them before then fails.
        /// </summary>
        protected Monosyne.Scene.V3.Layout.BoundsLayoutElementNode _contentScale;
        protected ControlNode _backgroundAnimationStates;
        protected ControlNode _truckTransitionStates;
        protected ControlNode _specialPlaceholder;
        protected ControlNode _topPanelContainer;
        protected ControlNode _arrows;
        protected ControlNode _freddyRecommend;
        protected ControlNode _getIngredients;
        protected ControlNode _pantrySelect;
        protected ControlNode _leftReadyDot;
        protected ControlNode _rightReadyDot;
        protected ControlNode _timerMain;
        protected ControlNode _freddyStates;
        protected ControlNode _backgroundSoundStates;
        protected ControlNode _addCart;
        protected RenderStatesNode _backgroundContainer;
        protected ControlNode _truckStatesAnim;
        protected ControlNode _closeBtnStates;
        protected ControlNode _logoContainer;
        protected ButtonNode _storageBtn;
        protected ControlNode _infoBtn;
        protected ControlNode _topPanelSoundStates;
        protected ButtonNode _rightBtn;
        protected ButtonNode _leftBtn;
        protected ControlNode _dot1;
        protected ControlNode _dot2;
        protected ControlNode _dot3;
        protected ControlNode _dot4;
        protected ButtonNode _freddyRecommendBtn;
        protected ButtonNode _getIngredientsBtn;
        protected ButtonNode _pantrySelectBtn;
        protected BitmapTextNode _leftIndicatorTxt;
        protected BitmapTextNode _rightIndicatorTxt;
        protected MultilineBitmapTextNode _timer;
        protected ControlNode _recommendet;
        protected BitmapTextNode _addedAmountTxt;
        protected ContainerNode _truckContainer;
        protected ButtonNode _closeBtn;
        protected ControlNode _storageBtnStates;
        protected ContainerNode _ui;
        protected ButtonNode _dot1DotBTN;
        protected ButtonNode _dot2DotBTN;
        protected ButtonNode _dot3DotBTN;
        protected ButtonNode _dot4DotBTN;
        protected ControlNode _dot1flags;
        protected ControlNode _dot2flags;
        protected ControlNode _dot3flags;
        protected ControlNode _dot4flags;
        protected ContainerNode _panel;
        protected ContainerNode _panelpanel;
        protected ContainerNode _formula;
        protected ButtonNode _panelinfoBtn;
        protected ControlNode _promoStates;
        protected ContainerNode _panelformula;
        protected ButtonNode _panelpanelinfoBtn;
        protected ControlNode _panelpromoStates;
        protected ContainerNode _progressBarHolder;
        protected Monosyne.Scene.V3.Layout.LinearLayoutGroupNode _itemsHolder;
        protected Monosyne.Scene.V3.Layout.LinearLayoutGroupNode _formulaitemsHolder;

        #endregion

        /// <summary>
        /// The node is passed straight to the base class. No fields are resolved here.
        /// </summary>
        public CraftingMainPageUiControl(ContainerNode node)
            : base(node)
        {
        }

        #region Controls

        #region General

        /// <summary>
        /// Both arrows are switched together. Enabling sends the buttons' Up state and disabling
        /// sends Disabled, so the two arrows never end up in different states through this method.
        /// </summary>
        public void UpdateNavigation(bool isEnabled)
        {
            if (isEnabled)
            {
                LeftBtn_Up();
                RightBtn_Up();
            }
            else
            {
                LeftBtn_Disabled();
                RightBtn_Disabled();
            }
        }

        /// <summary>
        /// Uses the button fields, so it relies on InitializeComponents having run first. The
        /// subclass wiring is done before base.OnInitialize runs.
        /// </summary>
        protected override void OnInitialize()
        {
            // Passes this page's close button to the base class through its CloseBtnBase member.
            CloseBtnBase = _closeBtn;

            // These three buttons are subscribed only here and unsubscribed only in Dispose, so
            // recommendation mode does not affect them.
            _storageBtn.Clicked += OnStorageBtnClicked;
            _pantrySelectBtn.Clicked += OnPantrySelectBtnClicked;
            _panelinfoBtn.Clicked += OnInfoBtnClicked;

            // The arrows and both recommendation-area buttons are wired through a separate method
            // because recommendation mode detaches them and later wires them again.
            SubscribeScrollButtons();

            base.OnInitialize();
        }

        /// <summary>
        /// Calls the unsubscribe method first so that calling this method again never adds a second
        /// handler. Removing a handler that was never added has no effect in C#, which keeps this
        /// safe to call at any time.
        /// </summary>
        private void SubscribeScrollButtons()
        {
            UnSubscribeScrollButtons();

            _rightBtn.Clicked += OnRightBtnClicked;
            _leftBtn.Clicked += OnLeftBtnClicked;

            // The recommendation and get-ingredients buttons are grouped with the arrows, so
            // recommendation mode blocks them too.
            _freddyRecommendBtn.Clicked += OnRecommendationButtonClicked;
            _getIngredientsBtn.Clicked += OnGetIngredientsButtonClicked;
        }

        /// <summary>
        /// Detaches the same four handlers that SubscribeScrollButtons attaches. The two lists must
        /// stay in step, or a handler could be left attached or added twice.
        /// </summary>
        private void UnSubscribeScrollButtons()
        {
            _rightBtn.Clicked -= OnRightBtnClicked;
            _leftBtn.Clicked -= OnLeftBtnClicked;

            _freddyRecommendBtn.Clicked -= OnRecommendationButtonClicked;
            _getIngredientsBtn.Clicked -= OnGetIngredientsButtonClicked;

        }

        /// <summary>
        /// Puts the truck in its static pose at once, without an animation to wait for.
        /// </summary>
        public void SetStaticAnimation()
        {
            TruckStatesAnim_TruckStatic();
        }

        /// <summary>
        /// Entry point for recommendation mode. It disables further arrow, recommendation and
        /// get-ingredients clicks before telling listeners, so a listener cannot get a repeated
        /// click while it starts the recommendation.
        /// </summary>
        private void OnRecommendationButtonClicked()
        {
            UnSubscribeScrollButtons();

            RecommendationButtonClicked?.Invoke();
        }

        /// <summary>
        /// These forwarders raise their events with ?. so that a click with no subscriber does
        /// nothing.
        /// </summary>
        private void OnGetIngredientsButtonClicked()
        {
            GetIngredientsButtonClicked?.Invoke();
        }

        private void OnStorageBtnClicked()
        {
            StorageButtonClicked?.Invoke();
        }

        private void OnPantrySelectBtnClicked()
        {
            PantrySelectButtonClicked?.Invoke();
        }

        private void OnInfoBtnClicked()
        {
            PanelInfoButtonClicked?.Invoke();
        }

        /// <summary>
        /// Right arrow: step +1.
        /// </summary>
        private void OnRightBtnClicked()
        {
            NavigationButtonClicked?.Invoke(1);
        }

        /// <summary>
        /// Left arrow: step -1.
        /// </summary>
        private void OnLeftBtnClicked()
        {
            NavigationButtonClicked?.Invoke(-1);
        }

        /// <summary>
        /// Stores the flag only. The timer node changes on the next intro or outro, not right away.
        /// </summary>
        public void SetFeatureEndTimerVisibility(bool visibility)
        {
            _isFeatureEndTimerVisible = visibility;
        }

        /// <summary>
        /// Writes the countdown text directly to the timer's renderer whether or not the timer is
        /// visible.
        /// </summary>
        public void SetFeatureEndCountdown(string countDown)
        {
            _timer.TextRenderer.Text = countDown;
        }

        /// <summary>
        /// Picks the back or front variant of the truck entrance and returns a task that the caller
        /// can await until the state machine finishes it.
        /// </summary>
        public Task TruckEnterAnimationAsync(bool isBackwards, CancellationToken disposeToken)
        {
            return _truckStatesAnim.PostStateMachineEventAsync(isBackwards
                ? States.TruckEnterBack
                : States.TruckEnterFront, disposeToken);
        }

        /// <summary>
        /// Same choice as the entrance: true gives TruckExitBack, false gives TruckExitFront.
        /// </summary>
        public Task TruckExitAnimationAsync(bool isBackwards, CancellationToken disposeToken)
        {
            return _truckStatesAnim.PostStateMachineEventAsync(isBackwards
                ? States.TruckExitBack
                : States.TruckExitFront, disposeToken);
        }

        /// <summary>
        /// If the transition is valid, plays the background intro and the truck transition intro
        /// together and finishes when both are done. Otherwise it snaps both nodes to Default and
        /// returns a completed task, so callers can always await the result.
        /// </summary>
        public Task PlayTransitionIntroAnimationAsync(bool isTransitionValid, CancellationToken disposeToken)
        {
            if (isTransitionValid)
            {
                Task bgAnimation = _backgroundAnimationStates.PostStateMachineEventAsync(States.Intro, disposeToken);
                Task truckAnimation = _truckTransitionStates.PostStateMachineEventAsync(States.Intro, disposeToken);
                return Task.WhenAll(bgAnimation, truckAnimation);
            }

            // These immediate sends replace the intros, so the page is shown in its resting layout
            // without an animation.
            BackgroundAnimationStates_Default();
            TruckTransitionStates_Default();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Starts the intros of the close button, info button, storage button and logo all at once.
        /// The timer joins them only when the feature-end timer is visible.
        /// </summary>
        private Task PlayTopPanelIntroAnimationAsync(CancellationToken disposeToken)
        {
            // The timer task completes at once when the timer is hidden, so it never holds up
            // Task.WhenAll.
            return Task.WhenAll(_closeBtnStates.PostStateMachineEventAsync(States.Intro, disposeToken),
                                _infoBtn.PostStateMachineEventAsync(States.Intro, disposeToken),
                                _storageBtnStates.PostStateMachineEventAsync(States.Intro, disposeToken),
                                _logoContainer.PostStateMachineEventAsync(States.Intro, disposeToken),
                                UpdateTimerMainStateAsync(States.Show, disposeToken));
        }

        /// <summary>
        /// Plays the front truck entrance when asked. Otherwise it puts the truck in its static
        /// pose and returns a completed task.
        /// </summary>
        public Task PlayTruckEnteringAnimationAsync(bool isAnimationRequired, CancellationToken disposeToken)
        {
            if (isAnimationRequired)
                return TruckEnterAnimationAsync(false, disposeToken);

            // Without this, the truck state machine would keep whatever state it had before the
            // page appeared.
            TruckStatesAnim_TruckStatic();
            return Task.CompletedTask;
        }

        private Task PlayArrowsIntroAnimationAsync(CancellationToken disposeToken)
        {
            return _arrows.PostStateMachineEventAsync(States.Intro, disposeToken);
        }

        /// <summary>
        /// Only forwards to UpdateNavigationDotsAsync. A count of zero or less leaves that side's
        /// dot unchanged.
        /// </summary>
        public Task PlayNavigationDotsIntroAnimationAsync(int leftReadyItems, int rightReadyItems, CancellationToken disposeToken)
        {
            return UpdateNavigationDotsAsync(leftReadyItems, rightReadyItems, disposeToken);
        }

        /// <summary>
        /// Clears both ready dots at once by sending Empty, without an animation.
        /// </summary>
        public void HideNavigationDots()
        {
            LeftReadyDot_Empty();
            RightReadyDot_Empty();
        }

        /// <summary>
        /// Picks the Show or Hide method for the outer panel's promo states as a delegate and calls
        /// it once. The inner panel's promo states are not changed.
        /// </summary>
        public void SetTopPanelCoinsMultiplierImage(bool show)
        {
            Action action = show ? (Action)PromoStates_Show : PromoStates_Hide;
            action();
        }

        /// <summary>
        /// Runs the two sides one after the other: the right dot finishes its intro before the left
        /// dot starts. For example, left 3 and right 2 shows "2" on the right dot, waits for its
        /// intro, then shows "3" and plays the left intro.
        /// </summary>
        private async Task UpdateNavigationDotsAsync(int leftReadyItems, int rightReadyItems, CancellationToken disposeToken)
        {
            // A count of zero or less skips this side completely, so its text and state stay as
            // they were, often Empty after HideNavigationDots.
            if (rightReadyItems > 0)
            {
                (_rightIndicatorTxt.TextLineRenderer as ITextRenderer).Text = rightReadyItems.ToString();
                await _rightReadyDot.PostStateMachineEventAsync(States.Intro, disposeToken);
            }

            // The left side is handled only after the right dot's intro task has finished.
            if (leftReadyItems > 0)
            {
                (_leftIndicatorTxt.TextLineRenderer as ITextRenderer).Text = leftReadyItems.ToString();
                await _leftReadyDot.PostStateMachineEventAsync(States.Intro, disposeToken);
            }
        }

        /// <summary>
        /// Runs the truck, top panel, arrows and ready-dot intros in parallel. The truck entrance
        /// animates only on the first page entry, and the returned task finishes when the slowest
        /// of the four is done.
        /// </summary>
        public Task PlayIntroAnimationAsync(bool isFirstPageEnter, int leftReadyItems, int rightReadyItems, CancellationToken disposeToken)
        {
            return Task.WhenAll(PlayTruckEnteringAnimationAsync(isFirstPageEnter, disposeToken),
                                PlayTopPanelIntroAnimationAsync(disposeToken),
                                PlayArrowsIntroAnimationAsync(disposeToken),
                                PlayNavigationDotsIntroAnimationAsync(leftReadyItems, rightReadyItems, disposeToken));
        }

        /// <summary>
        /// Starts the button intros one after another with a fixed delay before each one, then
        /// waits for all of them to finish. With both flags true, pantry-select starts after one
        /// delay, get-ingredients after two and the recommendation after three. With both false,
        /// only get-ingredients plays, after one delay.
        /// </summary>
        public async Task PlayIterativeAnimationAsync(bool playFreddyRecommendIntroAnimation,
                                                      bool playPantrySelectIntroAnimation,
                                                      CancellationToken disposeToken)
        {
            // Collects the intro tasks without awaiting them, so each intro keeps running while
            // the next delay passes.
            List<Task> operationsList = new List<Task>();

            // Pantry-select goes first when enabled. PlayOutroAnimationAsync needs to be told
            // separately whether this intro played.
            if (playPantrySelectIntroAnimation)
            {
                await GameTimer.Wait(ButtonIntroDelay, FramePulse);
                operationsList.Add(PlayPantrySelectIntro(disposeToken));
            }
            
            // Get-ingredients always plays, whatever the flags are.
            await GameTimer.Wait(ButtonIntroDelay, FramePulse);
            operationsList.Add(PlayGetIngredientsIntro(disposeToken));

            // The recommendation intro comes last. Its outro is played by
            // PlayRecommendedOutroAnimationAsync, not by PlayOutroAnimationAsync.
            if (playFreddyRecommendIntroAnimation)
            {
                await GameTimer.Wait(ButtonIntroDelay, FramePulse);
                operationsList.Add(PlayFreddyRecommendIntro(disposeToken));
            }
            
            // At least the get-ingredients task is always in the list, so the method waits for at
            // least one intro.
            await Task.WhenAll(operationsList);
        }

        private Task PlayGetIngredientsIntro(CancellationToken disposeToken)
        {
            return _getIngredients.PostStateMachineEventAsync(States.Intro, disposeToken);
        }

        private Task PlayPantrySelectIntro(CancellationToken disposeToken)
        {
            return _pantrySelect.PostStateMachineEventAsync(States.Intro, disposeToken);
        }

        private Task PlayFreddyRecommendIntro(CancellationToken disposeToken)
        {
            return _freddyRecommend.PostStateMachineEventAsync(States.Intro, disposeToken);
        }

        /// <summary>
        /// Plays all outros in parallel. The background and truck outros run only when goToCraft is
        /// true; otherwise they are replaced by completed tasks. The pantry-select outro runs only
        /// if its intro played, and the timer returns to Default only when the timer is visible.
        /// </summary>
        public Task PlayOutroAnimationAsync(bool goToCraft, bool pantrySelectIntroAnimationPlayed, CancellationToken disposeToken)
        {
            // With goToCraft false, the background and truck keep their current states while the
            // rest of the page plays its outro.
            Task bgTask = goToCraft
                ? _backgroundAnimationStates.PostStateMachineEventAsync(States.Outro, disposeToken)
                : Task.CompletedTask;
            Task truckTask = goToCraft
                ? _truckTransitionStates.PostStateMachineEventAsync(States.Outro, disposeToken)
                : Task.CompletedTask;

            // Ends recommendation mode's character animation immediately if it is still active.
            // The flag itself is cleared later by the touch handler, not here.
            if (_recommendedState)
                FreddyStates_Outro();

            // The ready dots are cleared without an animation, unlike the other elements below.
            HideNavigationDots();

            // The recommendation button has no outro here. Callers use
            // PlayRecommendedOutroAnimationAsync for it.
            return Task.WhenAll(bgTask, truckTask,
                                _closeBtnStates.PostStateMachineEventAsync(States.Outro, disposeToken),
                                _infoBtn.PostStateMachineEventAsync(States.Outro, disposeToken),
                                _storageBtnStates.PostStateMachineEventAsync(States.Outro, disposeToken),
                                _logoContainer.PostStateMachineEventAsync(States.Outro, disposeToken),
                                _arrows.PostStateMachineEventAsync(States.Outro, disposeToken),
                                _getIngredients.PostStateMachineEventAsync(States.Outro, disposeToken),
                                PlayPantrySelectOutroAnimationAsync(pantrySelectIntroAnimationPlayed, disposeToken),
                                UpdateTimerMainStateAsync(States.Default, disposeToken));
        }

        /// <summary>
        /// Prevents an outro on a pantry-select button that never played its intro. The result is a
        /// completed task when the flag is false.
        /// </summary>
        public Task PlayPantrySelectOutroAnimationAsync(bool pantrySelectIntroAnimationPlayed, CancellationToken disposeToken)
        {
            if (pantrySelectIntroAnimationPlayed)
                return _pantrySelect.PostStateMachineEventAsync(States.Outro, disposeToken);

            return Task.CompletedTask;
        }

        /// <summary>
        /// The recommendation button's outro, kept separate from the main page outro.
        /// </summary>
        public Task PlayRecommendedOutroAnimationAsync(CancellationToken disposeToken)
        {
            return _freddyRecommend.PostStateMachineEventAsync(States.Outro, disposeToken);
        }

        #endregion

        #region Recommendation

        /// <summary>
        /// Enters recommendation mode. It sets the flag, starts the character intro, listens for
        /// the next touch anywhere on screen, and then shows the dish variant chosen from the dish
        /// count and dish index. For example, dishCount 3 with dish 1 picks N3Dish2, and dishCount
        /// 4 with dish 2 picks N4Dish3.
        /// </summary>
        public Task SetRecommendedStateAsync(int dishCount, int dish, CancellationToken token)
        {
            // Read by PlayOutroAnimationAsync and cleared by OnTouchAnywhere once the touch has
            // been handled.
            _recommendedState = true;
            FreddyStates_Intro();
            // The touch handler ends recommendation mode. Dispose also removes it, so it does not
            // fire after the page is gone.
            Game.Platform.TouchPanel.Down += OnTouchAnywhere;

            string state = string.Empty;

            // Indexes 0 to 2 have a three-dish and a four-dish variant. A dishCount of exactly 3
            // picks the three-dish one, and any other count picks the four-dish one.
            switch (dish)
            {
                case 0:
                    state = dishCount == 3 ? States.N3Dish1 : States.N4Dish1;
                    break;
                case 1:
                    state = dishCount == 3 ? States.N3Dish2 : States.N4Dish2;
                    break;
                case 2:
                    state = dishCount == 3 ? States.N3Dish3 : States.N4Dish3;
                    break;
                // Index 3 maps to N4Dish4 whatever dishCount is.
                case 3:
                    state = States.N4Dish4;
                    break;
            }

            // The returned task follows only the dish state change. The character intro above was
            // sent without waiting for it.
            return _recommendet.PostStateMachineEventAsync(state, token);
        }

        /// <summary>
        /// Ends recommendation mode on the first touch-down. It waits for the character outro,
        /// wires the scroll buttons back, stops listening for touches and clears the flag, in that
        /// order. It is async void because it is an event handler, so no caller awaits it.
        /// </summary>
        private async void OnTouchAnywhere(Touch obj)
        {
            // Uses the default token, so this outro cannot be cancelled by the page's dispose
            // token.
            await _freddyStates.PostStateMachineEventAsync(States.Outro, default(CancellationToken));
            // Done only after the outro has finished, so the arrows and buttons stay inactive
            // while the character animates out.
            SubscribeScrollButtons();
            // Without this line, every later touch would replay the outro and subscribe the
            // buttons again.
            Game.Platform.TouchPanel.Down -= OnTouchAnywhere;
            _recommendedState = false;
        }
        #endregion

        /// <summary>
        /// Shared by the intro (Show) and outro (Default). It returns a completed task when the
        /// timer is not visible, so callers can put it in Task.WhenAll either way.
        /// </summary>
        private Task UpdateTimerMainStateAsync(string state, CancellationToken disposeToken)
        {
            if (!_isFeatureEndTimerVisible)
                return Task.CompletedTask;

            return _timerMain.PostStateMachineEventAsync(state, disposeToken);
        }
        #endregion

        /// <summary>
        /// Detaches the handlers this class added and removes the global touch handler, since the
        /// touch panel would otherwise keep a reference to this page. Base disposal runs last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _rightBtn.Clicked -= OnRightBtnClicked;
            _leftBtn.Clicked -= OnLeftBtnClicked;

            _pantrySelectBtn.Clicked -= OnPantrySelectBtnClicked;
            _storageBtn.Clicked -= OnStorageBtnClicked;
            _panelinfoBtn.Clicked -= OnInfoBtnClicked;

            // Unsubscribing when no handler is attached has no effect, so this line is harmless
            // when recommendation mode was never entered.
            Game.Platform.TouchPanel.Down -= OnTouchAnywhere;

            base.Dispose(disposing);
        }

        #region State events

        /// <summary>
        /// The methods in this region send an event synchronously and return nothing, so nothing
        /// can await the animation. When completion matters, use PostStateMachineEventAsync, as the
        /// methods above do.
        /// </summary>
        public void BackgroundAnimationStates_Default() => _backgroundAnimationStates.StateMachine.SendEvent(States.Default);
        public void BackgroundAnimationStates_Outro() => _backgroundAnimationStates.StateMachine.SendEvent(States.Outro);
        public void BackgroundAnimationStates_Intro() => _backgroundAnimationStates.StateMachine.SendEvent(States.Intro);
        public void BackgroundAnimationStates_Empty() => _backgroundAnimationStates.StateMachine.SendEvent(States.Empty);

        public void TruckTransitionStates_Default() => _truckTransitionStates.StateMachine.SendEvent(States.Default);
        public void TruckTransitionStates_Outro() => _truckTransitionStates.StateMachine.SendEvent(States.Outro);
        public void TruckTransitionStates_Intro() => _truckTransitionStates.StateMachine.SendEvent(States.Intro);

        /// <summary>
        /// The truck has one event per direction and side, plus Static and Empty.
        /// TruckEnterAnimationAsync and TruckExitAnimationAsync choose among the same enter and
        /// exit events.
        /// </summary>
        public void TruckStatesAnim_Empty() => _truckStatesAnim.StateMachine.SendEvent(States.Empty);
        public void TruckStatesAnim_TruckEnterFront() => _truckStatesAnim.StateMachine.SendEvent(States.TruckEnterFront);
        public void TruckStatesAnim_TruckExitFront() => _truckStatesAnim.StateMachine.SendEvent(States.TruckExitFront);
        public void TruckStatesAnim_TruckEnterBack() => _truckStatesAnim.StateMachine.SendEvent(States.TruckEnterBack);
        public void TruckStatesAnim_TruckExitBack() => _truckStatesAnim.StateMachine.SendEvent(States.TruckExitBack);
        public void TruckStatesAnim_TruckStatic() => _truckStatesAnim.StateMachine.SendEvent(States.TruckStatic);

        public void CloseBtnStates_Empty() => _closeBtnStates.StateMachine.SendEvent(States.Empty);
        public void CloseBtnStates_Intro() => _closeBtnStates.StateMachine.SendEvent(States.Intro);
        public void CloseBtnStates_Static() => _closeBtnStates.StateMachine.SendEvent(States.Static);
        public void CloseBtnStates_Outro() => _closeBtnStates.StateMachine.SendEvent(States.Outro);
        /// <summary>
        /// Sends Up to the close button itself, not to its wrapper states node.
        /// </summary>
        public void CloseBtn_Up() => _closeBtn.StateMachine.SendEvent(States.Up);

        public void LogoContainer_Empty() => _logoContainer.StateMachine.SendEvent(States.Empty);
        public void LogoContainer_Intro() => _logoContainer.StateMachine.SendEvent(States.Intro);
        public void LogoContainer_Static() => _logoContainer.StateMachine.SendEvent(States.Static);
        public void LogoContainer_Outro() => _logoContainer.StateMachine.SendEvent(States.Outro);

        public void StorageBtn_Up() => _storageBtn.StateMachine.SendEvent(States.Up);
        public void StorageBtnStates_Empty() => _storageBtnStates.StateMachine.SendEvent(States.Empty);
        public void StorageBtnStates_Intro() => _storageBtnStates.StateMachine.SendEvent(States.Intro);
        public void StorageBtnStates_IdleState() => _storageBtnStates.StateMachine.SendEvent(States.IdleState);
        public void StorageBtnStates_Outro() => _storageBtnStates.StateMachine.SendEvent(States.Outro);

        public void InfoBtn_Empty() => _infoBtn.StateMachine.SendEvent(States.Empty);
        public void InfoBtn_Intro() => _infoBtn.StateMachine.SendEvent(States.Intro);
        public void InfoBtn_Static() => _infoBtn.StateMachine.SendEvent(States.Static);
        public void InfoBtn_Outro() => _infoBtn.StateMachine.SendEvent(States.Outro);

        /// <summary>
        /// The outer panel and inner panel each have their own info button and promo states. Only
        /// the outer panel's info button is subscribed for clicks.
        /// </summary>
        public void PanelpanelinfoBtn_Up() => _panelpanelinfoBtn.StateMachine.SendEvent(States.Up);
        public void PanelpromoStates_Hide() => _panelpromoStates.StateMachine.SendEvent(States.Hide);
        public void PanelpromoStates_Show() => _panelpromoStates.StateMachine.SendEvent(States.Show);
        public void PanelinfoBtn_Up() => _panelinfoBtn.StateMachine.SendEvent(States.Up);
        public void PromoStates_Hide() => _promoStates.StateMachine.SendEvent(States.Hide);
        public void PromoStates_Show() => _promoStates.StateMachine.SendEvent(States.Show);

        public void TopPanelSoundStates_Default() => _topPanelSoundStates.StateMachine.SendEvent(States.Default);
        public void TopPanelSoundStates_On() => _topPanelSoundStates.StateMachine.SendEvent(States.On);

        public void Arrows_Empty() => _arrows.StateMachine.SendEvent(States.Empty);
        public void Arrows_Intro() => _arrows.StateMachine.SendEvent(States.Intro);
        public void Arrows_Static() => _arrows.StateMachine.SendEvent(States.Static);
        public void Arrows_Outro() => _arrows.StateMachine.SendEvent(States.Outro);

        public void RightBtn_Up() => _rightBtn.StateMachine.SendEvent(States.Up);
        public void RightBtn_Disabled() => _rightBtn.StateMachine.SendEvent(States.Disabled);
        public void LeftBtn_Up() => _leftBtn.StateMachine.SendEvent(States.Up);
        public void LeftBtn_Disabled() => _leftBtn.StateMachine.SendEvent(States.Disabled);

        /// <summary>
        /// The four dots have the same layout. Each has its own state machine, a DotBTN button and
        /// a flags node, and each dot sends to its own nodes only.
        /// </summary>
        public void Dot1_Default() => _dot1.StateMachine.SendEvent(States.Default);
        public void Dot1_CountrysFlag() => _dot1.StateMachine.SendEvent(States.CountrysFlag);
        public void Dot1DotBTN_Up() => _dot1DotBTN.StateMachine.SendEvent(States.Up);
        /// <summary>
        /// Dis is a separate event name from the Disabled event used by the arrows and the other
        /// buttons.
        /// </summary>
        public void Dot1DotBTN_Dis() => _dot1DotBTN.StateMachine.SendEvent(States.Dis);
        public void Dot1flags_Mexican() => _dot1flags.StateMachine.SendEvent(States.Mexican);
        public void Dot1flags_Mediterranean() => _dot1flags.StateMachine.SendEvent(States.Mediterranean);
        public void Dot1flags_Japanese() => _dot1flags.StateMachine.SendEvent(States.Japanese);
        public void Dot1flags_French() => _dot1flags.StateMachine.SendEvent(States.French);
        public void Dot1flags_American() => _dot1flags.StateMachine.SendEvent(States.American);
        public void Dot1flags_Italian() => _dot1flags.StateMachine.SendEvent(States.Italian);
        public void Dot1flags_Deserts() => _dot1flags.StateMachine.SendEvent(States.Deserts);

        public void Dot2_Default() => _dot2.StateMachine.SendEvent(States.Default);
        public void Dot2_CountrysFlag() => _dot2.StateMachine.SendEvent(States.CountrysFlag);
        public void Dot2DotBTN_Up() => _dot2DotBTN.StateMachine.SendEvent(States.Up);
        public void Dot2DotBTN_Dis() => _dot2DotBTN.StateMachine.SendEvent(States.Dis);
        public void Dot2flags_Mexican() => _dot2flags.StateMachine.SendEvent(States.Mexican);
        public void Dot2flags_Mediterranean() => _dot2flags.StateMachine.SendEvent(States.Mediterranean);
        public void Dot2flags_Japanese() => _dot2flags.StateMachine.SendEvent(States.Japanese);
        public void Dot2flags_French() => _dot2flags.StateMachine.SendEvent(States.French);
        public void Dot2flags_American() => _dot2flags.StateMachine.SendEvent(States.American);
        public void Dot2flags_Italian() => _dot2flags.StateMachine.SendEvent(States.Italian);
        public void Dot2flags_Deserts() => _dot2flags.StateMachine.SendEvent(States.Deserts);

        public void Dot3_Default() => _dot3.StateMachine.SendEvent(States.Default);
        public void Dot3_CountrysFlag() => _dot3.StateMachine.SendEvent(States.CountrysFlag);
        public void Dot3DotBTN_Up() => _dot3DotBTN.StateMachine.SendEvent(States.Up);
        public void Dot3DotBTN_Dis() => _dot3DotBTN.StateMachine.SendEvent(States.Dis);
        public void Dot3flags_Mexican() => _dot3flags.StateMachine.SendEvent(States.Mexican);
        public void Dot3flags_Mediterranean() => _dot3flags.StateMachine.SendEvent(States.Mediterranean);
        public void Dot3flags_Japanese() => _dot3flags.StateMachine.SendEvent(States.Japanese);
        public void Dot3flags_French() => _dot3flags.StateMachine.SendEvent(States.French);
        public void Dot3flags_American() => _dot3flags.StateMachine.SendEvent(States.American);
        public void Dot3flags_Italian() => _dot3flags.StateMachine.SendEvent(States.Italian);
        public void Dot3flags_Deserts() => _dot3flags.StateMachine.SendEvent(States.Deserts);

        public void Dot4_Default() => _dot4.StateMachine.SendEvent(States.Default);
        public void Dot4_CountrysFlag() => _dot4.StateMachine.SendEvent(States.CountrysFlag);
        public void Dot4DotBTN_Up() => _dot4DotBTN.StateMachine.SendEvent(States.Up);
        public void Dot4DotBTN_Dis() => _dot4DotBTN.StateMachine.SendEvent(States.Dis);
        public void Dot4flags_Mexican() => _dot4flags.StateMachine.SendEvent(States.Mexican);
        public void Dot4flags_Mediterranean() => _dot4flags.StateMachine.SendEvent(States.Mediterranean);
        public void Dot4flags_Japanese() => _dot4flags.StateMachine.SendEvent(States.Japanese);
        public void Dot4flags_French() => _dot4flags.StateMachine.SendEvent(States.French);
        public void Dot4flags_American() => _dot4flags.StateMachine.SendEvent(States.American);
        public void Dot4flags_Italian() => _dot4flags.StateMachine.SendEvent(States.Italian);
        public void Dot4flags_Deserts() => _dot4flags.StateMachine.SendEvent(States.Deserts);

        /// <summary>
        /// Each button area has a wrapper node for intro and outro, separate from the button's own
        /// Up and Disabled states.
        /// </summary>
        public void FreddyRecommend_Default() => _freddyRecommend.StateMachine.SendEvent(States.Default);
        public void FreddyRecommend_Static() => _freddyRecommend.StateMachine.SendEvent(States.Static);
        public void FreddyRecommend_Intro() => _freddyRecommend.StateMachine.SendEvent(States.Intro);
        public void FreddyRecommend_Outro() => _freddyRecommend.StateMachine.SendEvent(States.Outro);
        public void FreddyRecommendBtn_Up() => _freddyRecommendBtn.StateMachine.SendEvent(States.Up);
        public void FreddyRecommendBtn_Disabled() => _freddyRecommendBtn.StateMachine.SendEvent(States.Disabled);

        public void GetIngredients_Default() => _getIngredients.StateMachine.SendEvent(States.Default);
        public void GetIngredients_Static() => _getIngredients.StateMachine.SendEvent(States.Static);
        public void GetIngredients_Intro() => _getIngredients.StateMachine.SendEvent(States.Intro);
        public void GetIngredients_Outro() => _getIngredients.StateMachine.SendEvent(States.Outro);
        public void GetIngredientsBtn_Up() => _getIngredientsBtn.StateMachine.SendEvent(States.Up);
        public void GetIngredientsBtn_Disabled() => _getIngredientsBtn.StateMachine.SendEvent(States.Disabled);

        public void PantrySelect_Default() => _pantrySelect.StateMachine.SendEvent(States.Default);
        public void PantrySelect_Static() => _pantrySelect.StateMachine.SendEvent(States.Static);
        public void PantrySelect_Intro() => _pantrySelect.StateMachine.SendEvent(States.Intro);
        public void PantrySelect_Outro() => _pantrySelect.StateMachine.SendEvent(States.Outro);
        public void PantrySelectBtn_Up() => _pantrySelectBtn.StateMachine.SendEvent(States.Up);
        public void PantrySelectBtn_Disabled() => _pantrySelectBtn.StateMachine.SendEvent(States.Disabled);

        public void LeftReadyDot_Empty() => _leftReadyDot.StateMachine.SendEvent(States.Empty);
        public void LeftReadyDot_Intro() => _leftReadyDot.StateMachine.SendEvent(States.Intro);
        public void LeftReadyDot_Static() => _leftReadyDot.StateMachine.SendEvent(States.Static);
        public void LeftReadyDot_Outro() => _leftReadyDot.StateMachine.SendEvent(States.Outro);

        public void RightReadyDot_Empty() => _rightReadyDot.StateMachine.SendEvent(States.Empty);
        public void RightReadyDot_Intro() => _rightReadyDot.StateMachine.SendEvent(States.Intro);
        public void RightReadyDot_Static() => _rightReadyDot.StateMachine.SendEvent(States.Static);
        public void RightReadyDot_Outro() => _rightReadyDot.StateMachine.SendEvent(States.Outro);

        public void TimerMain_Default() => _timerMain.StateMachine.SendEvent(States.Default);
        public void TimerMain_Show() => _timerMain.StateMachine.SendEvent(States.Show);

        public void FreddyStates_Default() => _freddyStates.StateMachine.SendEvent(States.Default);
        public void FreddyStates_Intro() => _freddyStates.StateMachine.SendEvent(States.Intro);
        public void FreddyStates_Outro() => _freddyStates.StateMachine.SendEvent(States.Outro);

        /// <summary>
        /// Each method sends one of the dish variants that SetRecommendedStateAsync chooses among,
        /// without waiting for the animation.
        /// </summary>
        public void Recommendet_4Dish1() => _recommendet.StateMachine.SendEvent(States.N4Dish1);
        public void Recommendet_4Dish2() => _recommendet.StateMachine.SendEvent(States.N4Dish2);
        public void Recommendet_4Dish3() => _recommendet.StateMachine.SendEvent(States.N4Dish3);
        public void Recommendet_4Dish4() => _recommendet.StateMachine.SendEvent(States.N4Dish4);
        public void Recommendet_3Dish1() => _recommendet.StateMachine.SendEvent(States.N3Dish1);
        public void Recommendet_3Dish2() => _recommendet.StateMachine.SendEvent(States.N3Dish2);
        public void Recommendet_3Dish3() => _recommendet.StateMachine.SendEvent(States.N3Dish3);
        public void Recommendet_Empty() => _recommendet.StateMachine.SendEvent(States.Empty);

        public void BackgroundSoundStates_On() => _backgroundSoundStates.StateMachine.SendEvent(States.On);
        public void BackgroundSoundStates_Default() => _backgroundSoundStates.StateMachine.SendEvent(States.Default);

        public void AddCart_Hide() => _addCart.StateMachine.SendEvent(States.Hide);
        public void AddCart_Show() => _addCart.StateMachine.SendEvent(States.Show);

        #endregion

        /// <summary>
        /// Resolves every node by id, each one searched inside an already resolved parent. The
        /// order matters: a parent must be assigned before its children are looked up.
        /// base.InitializeComponents runs only after all subclass fields are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            // The content scale node is the root for every other lookup, so it must be found
            // first.
            _contentScale = _sceneObject.FindById<Monosyne.Scene.V3.Layout.BoundsLayoutElementNode>("contentScale");
            _backgroundAnimationStates = _contentScale.FindById<ControlNode>("backgroundAnimationStates");
            _truckTransitionStates = _contentScale.FindById<ControlNode>("truckTransitionStates");
            _specialPlaceholder = _contentScale.FindById<ControlNode>("specialPlaceholder");
            _topPanelContainer = _contentScale.FindById<ControlNode>("topPanelContainer");
            _arrows = _contentScale.FindById<ControlNode>("arrows");
            _freddyRecommend = _contentScale.FindById<ControlNode>("freddyRecommend");
            _getIngredients = _contentScale.FindById<ControlNode>("getIngredients");
            _pantrySelect = _contentScale.FindById<ControlNode>("pantrySelect");
            _leftReadyDot = _contentScale.FindById<ControlNode>("leftReadyDot");
            _rightReadyDot = _contentScale.FindById<ControlNode>("rightReadyDot");
            _timerMain = _contentScale.FindById<ControlNode>("timerMain");
            _freddyStates = _contentScale.FindById<ControlNode>("freddyStates");
            _backgroundSoundStates = _contentScale.FindById<ControlNode>("backgroundSoundStates");
            _addCart = _contentScale.FindById<ControlNode>("addCart");
            // From here on, lookups are scoped to nested parents rather than to the content scale.
            _backgroundContainer = _backgroundAnimationStates.FindById<RenderStatesNode>("backgroundContainer");
            _truckStatesAnim = _truckTransitionStates.FindById<ControlNode>("truckStatesAnim");
            _closeBtnStates = _topPanelContainer.FindById<ControlNode>("closeBtnStates");
            _logoContainer = _topPanelContainer.FindById<ControlNode>("logoContainer");
            _storageBtn = _topPanelContainer.FindById<ButtonNode>("storageBtn");
            _infoBtn = _topPanelContainer.FindById<ControlNode>("infoBtn");
            _topPanelSoundStates = _topPanelContainer.FindById<ControlNode>("topPanelSoundStates");
            _rightBtn = _arrows.FindById<ButtonNode>("rightBtn");
            _leftBtn = _arrows.FindById<ButtonNode>("leftBtn");
            _dot1 = _arrows.FindById<ControlNode>("dot1");
            _dot2 = _arrows.FindById<ControlNode>("dot2");
            _dot3 = _arrows.FindById<ControlNode>("dot3");
            _dot4 = _arrows.FindById<ControlNode>("dot4");
            _freddyRecommendBtn = _freddyRecommend.FindById<ButtonNode>("freddyRecommendBtn");
            _getIngredientsBtn = _getIngredients.FindById<ButtonNode>("getIngredientsBtn");
            _pantrySelectBtn = _pantrySelect.FindById<ButtonNode>("pantrySelectBtn");
            _leftIndicatorTxt = _leftReadyDot.FindById<BitmapTextNode>("leftIndicatorTxt");
            _rightIndicatorTxt = _rightReadyDot.FindById<BitmapTextNode>("rightIndicatorTxt");
            _timer = _timerMain.FindById<MultilineBitmapTextNode>("timer");
            _recommendet = _freddyStates.FindById<ControlNode>("recommendet");
            _addedAmountTxt = _addCart.FindById<BitmapTextNode>("addedAmountTxt");
            _truckContainer = _truckStatesAnim.FindById<ContainerNode>("truckContainer");
            _closeBtn = _closeBtnStates.FindById<ButtonNode>("CloseBtn");
            _storageBtnStates = _storageBtn.FindById<ControlNode>("storageBtnStates");
            _ui = _infoBtn.FindById<ContainerNode>("ui");
            // All four dots use the same child ids "DotBTN" and "flags". Searching inside each
            // dot's own node keeps the results apart.
            _dot1DotBTN = _dot1.FindById<ButtonNode>("DotBTN");
            _dot2DotBTN = _dot2.FindById<ButtonNode>("DotBTN");
            _dot3DotBTN = _dot3.FindById<ButtonNode>("DotBTN");
            _dot4DotBTN = _dot4.FindById<ButtonNode>("DotBTN");
            _dot1flags = _dot1.FindById<ControlNode>("flags");
            _dot2flags = _dot2.FindById<ControlNode>("flags");
            _dot3flags = _dot3.FindById<ControlNode>("flags");
            _dot4flags = _dot4.FindById<ControlNode>("flags");
            // The ui container holds a panel that contains a second node with the same "panel" id.
            // The ids "formula", "infoBtn" and "promoStates" occur at both levels, and the parent
            // used for each lookup decides which one is found.
            _panel = _ui.FindById<ContainerNode>("panel");
            // Searched inside the outer panel, so this is the inner panel and not the same node
            // again.
            _panelpanel = _panel.FindById<ContainerNode>("panel");
            _formula = _panel.FindById<ContainerNode>("formula");
            _panelinfoBtn = _panel.FindById<ButtonNode>("infoBtn");
            _promoStates = _panel.FindById<ControlNode>("promoStates");
            _panelformula = _panelpanel.FindById<ContainerNode>("formula");
            _panelpanelinfoBtn = _panelpanel.FindById<ButtonNode>("infoBtn");
            _panelpromoStates = _panelpanel.FindById<ControlNode>("promoStates");
            _progressBarHolder = _panelpanel.FindById<ContainerNode>("progressBarHolder");
            // This holder, under the outer panel's formula, is the one FormulaArea exposes. The
            // next line finds the inner panel's holder.
            _itemsHolder = _formula.FindById<Monosyne.Scene.V3.Layout.LinearLayoutGroupNode>("itemsHolder");
            _formulaitemsHolder = _panelformula.FindById<Monosyne.Scene.V3.Layout.LinearLayoutGroupNode>("itemsHolder");

            // Called after every field is assigned, so anything the base class does next sees the
            // complete set of nodes.
            base.InitializeComponents();
        }

        /// <summary>
        /// Event names sent to the node state machines by every method above. Changing a value here
        /// changes the event that every sender of that constant sends.
        /// </summary>
        public static class States
        {
            public const string Default         = "default";
            public const string Outro           = "outro";
            public const string Intro           = "intro";
            public const string Empty           = "empty";
            public const string TruckEnterFront = "truckEnterFront";
            public const string TruckExitFront  = "truckExitFront";
            public const string TruckEnterBack  = "truckEnterBack";
            public const string TruckExitBack   = "truckExitBack";
            public const string TruckStatic     = "truckStatic";
            public const string Static          = "static";
            public const string Up              = "up";
            public const string IdleState       = "idleState";
            public const string Hide            = "hide";
            public const string Show            = "show";
            public const string On              = "on";
            public const string Disabled        = "disabled";

            /// <summary>
            /// Used by the dots, their flags and the recommended dish states. The N-prefixed names
            /// stand for values that begin with a digit, since a C# identifier cannot start with
            /// one.
            /// </summary>
            public const string CountrysFlag  = "countrys_flag";
            public const string Dis           = "dis";
            public const string Mexican       = "Mexican";
            public const string Mediterranean = "Mediterranean";
            public const string Japanese      = "Japanese";
            public const string French        = "French";
            public const string American      = "American";
            public const string Italian       = "Italian";
            public const string Deserts       = "Deserts";
            /// <summary>
            /// The 4 or 3 prefix matches the dishCount test in SetRecommendedStateAsync. A value of
            /// exactly 3 uses the 3_ names, and any other value uses the 4_ names.
            /// </summary>
            public const string N4Dish1       = "4_dish1";
            public const string N4Dish2       = "4_dish2";
            public const string N4Dish3       = "4_dish3";
            public const string N4Dish4       = "4_dish4";
            public const string N3Dish1       = "3_dish1";
            public const string N3Dish2       = "3_dish2";
            public const string N3Dish3       = "3_dish3";
        }
    }
}
