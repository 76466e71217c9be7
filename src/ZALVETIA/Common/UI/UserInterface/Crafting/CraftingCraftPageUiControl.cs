/*
 * Binds a crafting page's scene object to typed node fields, exposes the page's buttons as C#
 * events, and drives the page's animation state machines. InitializeComponents resolves every node
 * by id, walking down from the contentScale root so that each lookup runs under a node found
 * earlier. OnInitialize then wires button clicks to private handlers that raise the public events,
 * and Dispose detaches the same handlers. Setter methods write text, images and visibility into
 * the resolved nodes, while the async animation methods post States names to several state
 * machines at once and combine the returned tasks. The one-line NodeEvents methods each send a
 * single fixed event name to one node's state machine.
 */
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Scene.V3;
using Monosyne.Fsm;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.Crafting.Interfaces;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.Models;
using System;
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.Crafting
{
    /// <summary>
    /// The layout comes from the named scene resource for the wide aspect, and the ids looked up in
    /// InitializeComponents refer to nodes of that object.
    /// </summary>
    [SceneResource("Crafting/CraftPage/screen.object", SceneAspect.Wide)]
    public class CraftingCraftPageUiControl : CraftingPageUiControlBase, IDotsNavigationUi
    {
        #region Controls
        /// <summary>
        /// Node references are assigned only in InitializeComponents and hold null until it has
        /// run, so no setter, animation or NodeEvents method here should be called before then.
        /// </summary>
        protected BoundsLayoutElementNode _contentScale;
        protected ControlNode _backgroundAnimationStates;
        protected ControlNode _pantrySelect;
        protected ControlNode _topPanelContainer;
        protected ControlNode _rightButtonAnimStates;
        protected ControlNode _leftButtonAnimStates;
        protected ControlNode _dotsStatesAnim;
        protected ControlNode _backgroundSoundsStates;
        /// <summary>
        /// These two containers are nested under the background animation node, so they take part
        /// in the background intro and outro played on that node.
        /// </summary>
        protected ContainerNode _backgroundContainer;
        protected ContainerNode _pageContentContainer;
        protected ButtonNode _pantrySelectBtn;
        protected ControlNode _topPanelStates;
        protected ControlNode _quantityAnimation;
        protected ControlNode _specialTimerStates;
        protected ButtonNode _storageBtn;
        protected ControlNode _backBtnStates;
        protected ControlNode _closeBtnStates;
        protected ControlNode _topPanelSoundStates;
        protected ControlNode _theDish;
        protected ControlNode _rightBtnStates;
        protected ControlNode _leftBtnStates;
        /// <summary>
        /// There is one node per navigation dot, and each dot has its own DotBTN button and flags
        /// state node, resolved under it further down.
        /// </summary>
        protected ControlNode _dot1;
        protected ControlNode _dot2;
        protected ControlNode _dot3;
        protected ControlNode _dot4;
        protected BoundsLayoutElementNode _topPanelBoard;
        protected ControlNode _rewardsContainerStates;
        protected ControlNode _promoStates;
        /// <summary>
        /// This field is declared as a RenderStatesNode but handed out through ProgressBarHolder
        /// typed as ContainerNode.
        /// </summary>
        protected RenderStatesNode _progressBarHolder;
        protected ControlNode _quantityGroupStates;
        protected ContainerNode _specialTimer;
        protected ControlNode _storageBtnStates;
        protected ButtonNode _backBtn;
        protected ButtonNode _closeBtn;
        protected ContainerNode _smallDishHolder;
        protected ButtonNode _rightBtn;
        protected ButtonNode _leftBtn;
        protected ButtonNode _dot1DotBTN;
        protected ButtonNode _dot2DotBTN;
        protected ButtonNode _dot3DotBTN;
        protected ButtonNode _dot4DotBTN;
        protected ControlNode _dot1flags;
        protected ControlNode _dot2flags;
        protected ControlNode _dot3flags;
        protected ControlNode _dot4flags;
        /// <summary>
        /// The info button sits on the top panel board, and its click is forwarded as
        /// PanelInfoButtonClicked.
        /// </summary>
        protected ButtonNode _infoBtn;
        protected ControlNode _cookingPointsStates;
        protected ContainerNode _rewardPlaceholder;
        protected ContainerNode _craftedDishesAmount;
        protected MultilineBitmapTextNode _timer;
        protected BitmapTextNode _textLineBottom;
        protected BitmapTextNode _textLineTop;
        protected BitmapTextNode _craftedDishesCount;
        protected BitmapTextNode _totalDishesCount;
        #endregion

        /// <summary>
        /// Each event is raised from a private click handler through a null-conditional invoke, so
        /// a click with no subscriber does nothing.
        /// </summary>
        public event Action BackButtonClicked;
        /// <summary>
        /// The int argument is a direction: the right button raises it with +1 and the left button
        /// with -1.
        /// </summary>
        public event Action<int> NavigationButtonClicked;
        public event Action StorageButtonClicked;
        public event Action PantrySelectButtonClicked;
        public event Action PanelInfoButtonClicked;
        /// <summary>
        /// These properties expose scene containers so that other code can place background,
        /// scrolling content and progress bar nodes inside this page.
        /// </summary>
        public ContainerNode BackgroundHolder => _backgroundContainer;
        public ContainerNode ScrollingAreaHolder => _pageContentContainer;
        public ContainerNode ProgressBarHolder => _progressBarHolder;

        /// <summary>
        /// The constructor only passes the node to the base class; node lookup happens later in
        /// InitializeComponents.
        /// </summary>
        public CraftingCraftPageUiControl(ContainerNode node) : base(node)
        {
        }

        #region Public Methods
        /// <summary>
        /// The string is written unchanged, so any countdown formatting is left to the caller.
        /// </summary>
        public void SetCountdownText(string countdown)
        {
            _timer.TextRenderer.Text = countdown;
        }

        /// <summary>
        /// This fills the two text lines inside the cooking points node and does not send show or
        /// hide to that node.
        /// </summary>
        public void SetTopPanelCraftData(string dishName, string cookingPoints)
        {
            _textLineTop.TextRenderer.Text = dishName;
            _textLineBottom.TextRenderer.Text = cookingPoints;
        }

        /// <summary>
        /// This writes the same text node that SetTopPanelCategoryData fills, so a later call to
        /// either method overwrites the other's value.
        /// </summary>
        public void SetCraftedDishes(int completedCrafts)
        {
            _craftedDishesCount.TextRenderer.Text = completedCrafts.ToString();
        }

        /// <summary>
        /// For a special category, hide is sent to the quantity group and neither count is written,
        /// so any earlier text stays in place. Otherwise both counts are set; for example, (3, 10,
        /// false) writes "3" and "10". Show is never sent from here, so the group stays hidden
        /// until QuantityGroupStates_Show is called.
        /// </summary>
        public void SetTopPanelCategoryData(int completedCrafts, int totalCrafts, bool isSpecial)
        {
            if (isSpecial)
            {
                QuantityGroupStates_Hide();
                return;
            }

            SetCraftedDishes(completedCrafts);
            _totalDishesCount.TextRenderer.Text = totalCrafts.ToString();
        }

        /// <summary>
        /// A null image leaves the holder untouched, so it keeps whatever it held before. Otherwise
        /// the given node becomes the holder's single child.
        /// </summary>
        public void SetTopPanelCraftImage(WebImageNode imgNode)
        {
            if (imgNode != null)
            {
                _smallDishHolder.SetSingleChild(imgNode);
            }
        }

        /// <summary>
        /// The cast to Action gives the conditional a type for the two method groups. True sends
        /// show to the promo node and false sends hide.
        /// </summary>
        public void SetTopPanelCoinsMultiplierImage(bool show)
        {
            (show ? (Action)PromoStates_Show : PromoStates_Hide).Invoke();
        }

        /// <summary>
        /// This only sets Visible on the two arrow buttons; their enabled/disabled state machines
        /// and the arrows' animation nodes are left as they are.
        /// </summary>
        public void UpdateNavigation(bool isEnabled)
        {
            _leftBtn.Visible = isEnabled;
            _rightBtn.Visible = isEnabled;
        }

        public void PlayTruckBackgroundSound(int categoryKey)
        {
            // Empty is sent before each category sound, so the sound state machine passes through
            // its empty state every time this method runs.
            BackgroundSoundsStates_Empty();
            // Keys are matched against fixed cases: 0 gives the special sound and 2 through 8 each
            // give one named sound.
            switch (categoryKey)
            {
                case 0:
                    BackgroundSoundsStates_SpecialSound();
                    break;
                case 2:
                    BackgroundSoundsStates_MexicanSound();
                    break;
                case 3:
                    BackgroundSoundsStates_MediteranSound();
                    break;
                case 4:
                    BackgroundSoundsStates_ItalianSound();
                    break;
                case 5:
                    BackgroundSoundsStates_IndianSound();
                    break;
                case 6:
                    BackgroundSoundsStates_JapaneseSound();
                    break;
                case 7:
                    BackgroundSoundsStates_FrenchSound();
                    break;
                case 8:
                    BackgroundSoundsStates_DessertsSound();
                    break;
                // This branch catches every key not listed above, such as 1, 9 or any negative
                // number, and plays the American sound for all of them.
                default:
                    BackgroundSoundsStates_AmericanSound();
                    break;
            }
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// The close button is handed to the base class before base.OnInitialize runs. Then each
        /// button handler is subscribed, and Dispose removes exactly this set, so any new
        /// subscription added here needs a matching removal there.
        /// </summary>
        protected override void OnInitialize()
        {
            CloseBtnBase = _closeBtn;
            _backBtn.Clicked += OnLogoBtnClicked;
            _rightBtn.Clicked += OnRightBtnClicked;
            _leftBtn.Clicked += OnLeftBtnClicked;
            _storageBtn.Clicked += OnStorageBtnClicked;
            _pantrySelectBtn.Clicked += OnPantryBtnClicked;
            _infoBtn.Clicked += OnInfoBtnClicked;
            base.OnInitialize();
        }

        /// <summary>
        /// This forwards the back button's click to BackButtonClicked.
        /// </summary>
        private void OnLogoBtnClicked()
        {
            BackButtonClicked?.Invoke();
        }

        /// <summary>
        /// The right arrow raises the navigation event with +1.
        /// </summary>
        private void OnRightBtnClicked()
        {
            NavigationButtonClicked?.Invoke(1);
        }

        private void OnInfoBtnClicked()
        {
            PanelInfoButtonClicked?.Invoke();
        }

        /// <summary>
        /// The left arrow raises the navigation event with -1, mirroring the right arrow.
        /// </summary>
        private void OnLeftBtnClicked()
        {
            NavigationButtonClicked?.Invoke(-1);
        }

        private void OnStorageBtnClicked()
        {
            StorageButtonClicked?.Invoke();
        }

        private void OnPantryBtnClicked()
        {
            PantrySelectButtonClicked?.Invoke();
        }

        /// <summary>
        /// Dispose detaches the same six handlers that OnInitialize attached, then lets the base
        /// class dispose; the disposing flag is only passed through.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _backBtn.Clicked -= OnLogoBtnClicked;
            _rightBtn.Clicked -= OnRightBtnClicked;
            _leftBtn.Clicked -= OnLeftBtnClicked;
            _storageBtn.Clicked -= OnStorageBtnClicked;
            _pantrySelectBtn.Clicked -= OnPantryBtnClicked;
            _infoBtn.Clicked -= OnInfoBtnClicked;
            base.Dispose(disposing);
        }
        #endregion

        #region Animations
        /// <summary>
        /// The top panel sound is turned on first, and then the whole top panel intro is awaited
        /// before the pantry select intro may start, so the two play one after the other rather
        /// than together. The same token is passed to every posted event.
        /// </summary>
        public async Task PlayTopPanelIntroAnimationAsync(bool playPantrySelectIntroAnimation, bool isSpecial, CancellationToken disposeToken)
        {
            TopPanelSoundStates_On();
            await PlayTopPanelAnimationAsync(States.Intro, isSpecial, disposeToken);

            if (playPantrySelectIntroAnimation)
            {
                await PlayPantrySelectIntroAnimationAsync(disposeToken);
            }
        }

        /// <summary>
        /// The background outro, when requested, and the top panel outro run at the same time, and
        /// the returned task completes when both are done. With animateBackground false, the
        /// background part is an already completed task, so only the top panel outro is waited on.
        /// </summary>
        public Task PlayTopPanelOutroAnimationAsync(bool animateBackground, bool isSpecial, CancellationToken disposeToken)
        {
            Task backgroundAnimation = animateBackground
                ? _backgroundAnimationStates.PostStateMachineEventAsync(States.Outro, disposeToken)
                : Task.CompletedTask;
            return Task.WhenAll(backgroundAnimation, PlayTopPanelAnimationAsync(States.Outro, isSpecial, disposeToken));
        }

        /// <summary>
        /// This posts intro to the same background node whose outro PlayTopPanelOutroAnimationAsync
        /// may post.
        /// </summary>
        public Task PlayBackgroundIntroAnimationAsync(CancellationToken disposeToken)
        {
            return _backgroundAnimationStates.PostStateMachineEventAsync(States.Intro, disposeToken);
        }

        /// <summary>
        /// This is the pantry select intro that PlayTopPanelIntroAnimationAsync awaits after the
        /// top panel intro when its flag is true.
        /// </summary>
        public Task PlayPantrySelectIntroAnimationAsync(CancellationToken disposeToken)
        {
            return _pantrySelect.PostStateMachineEventAsync(States.Intro, disposeToken);
        }

        /// <summary>
        /// The flag says whether the pantry select intro was played. When it is false, no outro is
        /// posted and a completed task is returned, so callers can await the result either way.
        /// </summary>
        public Task PlayPantrySelectOutroAnimationAsync(bool pantrySelectIntroAnimationPlayed, CancellationToken disposeToken)
        {
            if (pantrySelectIntroAnimationPlayed)
            {
                return _pantrySelect.PostStateMachineEventAsync(States.Outro, disposeToken);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// When the arrows are not shown, nothing is posted and a completed task comes back.
        /// Otherwise, both arrow animation nodes and the dots node receive intro together, and the
        /// task completes when all three are done.
        /// </summary>
        public Task PlayScrollingArrowsIntroAnimationAsync(bool showArrows, CancellationToken disposeToken)
        {
            if (!showArrows)
            {
                return Task.CompletedTask;
            }
            return Task.WhenAll
            (
                PlayScrollingArrowsAnimationAsync(States.Intro, disposeToken),
                _dotsStatesAnim.PostStateMachineEventAsync(States.Intro, disposeToken)
            );
        }

        /// <summary>
        /// Intro or outro is always posted to the top panel, back button and close button nodes.
        /// isSpecial then chooses between the special timer node (true) and the dots and dish nodes
        /// (false). Skipped parts become completed tasks so that Task.WhenAll keeps a fixed
        /// argument list; for example, isSpecial true yields four posted tasks plus two completed
        /// ones. stateId is one of the States constants, such as Intro or Outro.
        /// </summary>
        private Task PlayTopPanelAnimationAsync(string stateId, bool isSpecial, CancellationToken disposeToken)
        {
             _storageBtnStates.PostStateMachineEventAsync(stateId, disposeToken);
            var specialIntroAnimation = isSpecial
                ? _specialTimerStates.PostStateMachineEventAsync(stateId, disposeToken)
                : Task.CompletedTask;
            var non_specialIntroAnimation = isSpecial == false
                ? _dotsStatesAnim.PostStateMachineEventAsync(stateId, disposeToken)
                : Task.CompletedTask;
            var non_specialDish_IntroAnimation = isSpecial == false
                ? _theDish.PostStateMachineEventAsync(stateId, disposeToken)
                : Task.CompletedTask;

            return Task.WhenAll
            (
                _topPanelStates.PostStateMachineEventAsync(stateId, disposeToken),
                _backBtnStates.PostStateMachineEventAsync(stateId, disposeToken),
                non_specialIntroAnimation,
                non_specialDish_IntroAnimation,
                specialIntroAnimation,
                _closeBtnStates.PostStateMachineEventAsync(stateId, disposeToken)
            );
        }

        /// <summary>
        /// This posts the same state to both arrow animation nodes and finishes when both have.
        /// </summary>
        private Task PlayScrollingArrowsAnimationAsync(string stateId, CancellationToken disposeToken)
        {
            return Task.WhenAll
            (
                _leftButtonAnimStates.PostStateMachineEventAsync(stateId, disposeToken),
                _rightButtonAnimStates.PostStateMachineEventAsync(stateId, disposeToken)
            );
        }
        #endregion

        #region NodeEvents
        /// <summary>
        /// Unlike the PostStateMachineEventAsync calls above, these methods send one literal event
        /// name to a node's state machine and return no task to await. Each literal equals the
        /// matching States constant.
        /// </summary>
        public void BackgroundAnimationStates_Default() { _backgroundAnimationStates.StateMachine.SendEvent("default"); }
        public void BackgroundAnimationStates_Intro() { _backgroundAnimationStates.StateMachine.SendEvent("intro"); }
        public void BackgroundAnimationStates_Outro() { _backgroundAnimationStates.StateMachine.SendEvent("outro"); }
        public void PantrySelect_Default() { _pantrySelect.StateMachine.SendEvent("default"); }
        public void PantrySelect_Static() { _pantrySelect.StateMachine.SendEvent("static"); }
        public void PantrySelect_Intro() { _pantrySelect.StateMachine.SendEvent("intro"); }
        public void PantrySelect_Outro() { _pantrySelect.StateMachine.SendEvent("outro"); }
        /// <summary>
        /// Button nodes have their own state machines as well, driven here with up or disabled.
        /// </summary>
        public void PantrySelectBtn_Up() { _pantrySelectBtn.StateMachine.SendEvent("up"); }
        public void PantrySelectBtn_Disabled() { _pantrySelectBtn.StateMachine.SendEvent("disabled"); }
        public void TopPanelStates_Empty() { _topPanelStates.StateMachine.SendEvent("empty"); }
        public void TopPanelStates_Default() { _topPanelStates.StateMachine.SendEvent("default"); }
        public void TopPanelStates_Intro() { _topPanelStates.StateMachine.SendEvent("intro"); }
        public void TopPanelStates_Outro() { _topPanelStates.StateMachine.SendEvent("outro"); }
        public void InfoBtn_Up() { _infoBtn.StateMachine.SendEvent("up"); }
        public void CookingPointsStates_Hide() { _cookingPointsStates.StateMachine.SendEvent("hide"); }
        public void CookingPointsStates_Show() { _cookingPointsStates.StateMachine.SendEvent("show"); }
        public void RewardsContainerStates_Hide() { _rewardsContainerStates.StateMachine.SendEvent("hide"); }
        public void RewardsContainerStates_Show() { _rewardsContainerStates.StateMachine.SendEvent("show"); }
        public void PromoStates_Hide() { _promoStates.StateMachine.SendEvent("hide"); }
        public void PromoStates_Show() { _promoStates.StateMachine.SendEvent("show"); }
        public void QuantityAnimation_Empty() { _quantityAnimation.StateMachine.SendEvent("empty"); }
        public void QuantityAnimation_Default() { _quantityAnimation.StateMachine.SendEvent("default"); }
        public void QuantityAnimation_Intro() { _quantityAnimation.StateMachine.SendEvent("intro"); }
        public void QuantityAnimation_Outro() { _quantityAnimation.StateMachine.SendEvent("outro"); }
        public void QuantityGroupStates_Show() { _quantityGroupStates.StateMachine.SendEvent("show"); }
        public void QuantityGroupStates_Hide() { _quantityGroupStates.StateMachine.SendEvent("hide"); }
        public void SpecialTimerStates_Hide() { _specialTimerStates.StateMachine.SendEvent("hide"); }
        public void SpecialTimerStates_Show() { _specialTimerStates.StateMachine.SendEvent("show"); }
        public void SpecialTimerStates_Intro() { _specialTimerStates.StateMachine.SendEvent("intro"); }
        public void SpecialTimerStates_Outro() { _specialTimerStates.StateMachine.SendEvent("outro"); }
        public void StorageBtn_Up() { _storageBtn.StateMachine.SendEvent("up"); }
        public void StorageBtnStates_Empty() { _storageBtnStates.StateMachine.SendEvent("empty"); }
        public void StorageBtnStates_IdleState() { _storageBtnStates.StateMachine.SendEvent("idleState"); }
        public void StorageBtnStates_Intro() { _storageBtnStates.StateMachine.SendEvent("intro"); }
        public void StorageBtnStates_Outro() { _storageBtnStates.StateMachine.SendEvent("outro"); }
        public void BackBtnStates_Empty() { _backBtnStates.StateMachine.SendEvent("empty"); }
        public void BackBtnStates_Static() { _backBtnStates.StateMachine.SendEvent("static"); }
        public void BackBtnStates_Intro() { _backBtnStates.StateMachine.SendEvent("intro"); }
        public void BackBtnStates_Outro() { _backBtnStates.StateMachine.SendEvent("outro"); }
        public void BackBtn_Up() { _backBtn.StateMachine.SendEvent("up"); }
        public void CloseBtnStates_Empty() { _closeBtnStates.StateMachine.SendEvent("empty"); }
        public void CloseBtnStates_Static() { _closeBtnStates.StateMachine.SendEvent("static"); }
        public void CloseBtnStates_Intro() { _closeBtnStates.StateMachine.SendEvent("intro"); }
        public void CloseBtnStates_Outro() { _closeBtnStates.StateMachine.SendEvent("outro"); }
        public void CloseBtn_Up() { _closeBtn.StateMachine.SendEvent("up"); }
        public void TopPanelSoundStates_Default() { _topPanelSoundStates.StateMachine.SendEvent("default"); }
        public void TopPanelSoundStates_On() { _topPanelSoundStates.StateMachine.SendEvent("on"); }
        public void TheDish_Empty() { _theDish.StateMachine.SendEvent("empty"); }
        public void TheDish_Intro() { _theDish.StateMachine.SendEvent("intro"); }
        public void TheDish_Static() { _theDish.StateMachine.SendEvent("static"); }
        public void TheDish_Outro() { _theDish.StateMachine.SendEvent("outro"); }
        public void RightButtonAnimStates_Empty() { _rightButtonAnimStates.StateMachine.SendEvent("empty"); }
        public void RightButtonAnimStates_Default() { _rightButtonAnimStates.StateMachine.SendEvent("default"); }
        public void RightButtonAnimStates_Intro() { _rightButtonAnimStates.StateMachine.SendEvent("intro"); }
        public void RightButtonAnimStates_Outro() { _rightButtonAnimStates.StateMachine.SendEvent("outro"); }
        public void RightBtnStates_Enabled() { _rightBtnStates.StateMachine.SendEvent("enabled"); }
        public void RightBtnStates_Disabled() { _rightBtnStates.StateMachine.SendEvent("disabled"); }
        public void RightBtnStates_Hide() { _rightBtnStates.StateMachine.SendEvent("hide"); }
        public void RightBtn_Up() { _rightBtn.StateMachine.SendEvent("up"); }
        public void LeftButtonAnimStates_Empty() { _leftButtonAnimStates.StateMachine.SendEvent("empty"); }
        public void LeftButtonAnimStates_Default() { _leftButtonAnimStates.StateMachine.SendEvent("default"); }
        public void LeftButtonAnimStates_Intro() { _leftButtonAnimStates.StateMachine.SendEvent("intro"); }
        public void LeftButtonAnimStates_Outro() { _leftButtonAnimStates.StateMachine.SendEvent("outro"); }
        public void LeftBtnStates_Enabled() { _leftBtnStates.StateMachine.SendEvent("enabled"); }
        public void LeftBtnStates_Disabled() { _leftBtnStates.StateMachine.SendEvent("disabled"); }
        public void LeftBtnStates_Hide() { _leftBtnStates.StateMachine.SendEvent("hide"); }
        public void LeftBtn_Up() { _leftBtn.StateMachine.SendEvent("up"); }
        public void DotsStatesAnim_Empty() { _dotsStatesAnim.StateMachine.SendEvent("empty"); }
        public void DotsStatesAnim_Intro() { _dotsStatesAnim.StateMachine.SendEvent("intro"); }
        public void DotsStatesAnim_Static() { _dotsStatesAnim.StateMachine.SendEvent("static"); }
        public void DotsStatesAnim_Outro() { _dotsStatesAnim.StateMachine.SendEvent("outro"); }
        /// <summary>
        /// The four dots repeat the same set of events, each on its own dot node, DotBTN button and
        /// flags node.
        /// </summary>
        public void Dot1_Default() { _dot1.StateMachine.SendEvent("default"); }
        public void Dot1_CountrysFlag() { _dot1.StateMachine.SendEvent("countrys_flag"); }
        public void Dot1DotBTN_Up() { _dot1DotBTN.StateMachine.SendEvent("up"); }
        public void Dot1DotBTN_Dis() { _dot1DotBTN.StateMachine.SendEvent("dis"); }
        /// <summary>
        /// Flag event names begin with a capital letter, unlike the other events in this region,
        /// and are sent exactly as written.
        /// </summary>
        public void Dot1flags_Mexican() { _dot1flags.StateMachine.SendEvent("Mexican"); }
        public void Dot1flags_Mediterranean() { _dot1flags.StateMachine.SendEvent("Mediterranean"); }
        public void Dot1flags_Japanese() { _dot1flags.StateMachine.SendEvent("Japanese"); }
        public void Dot1flags_French() { _dot1flags.StateMachine.SendEvent("French"); }
        public void Dot1flags_American() { _dot1flags.StateMachine.SendEvent("American"); }
        public void Dot1flags_Italian() { _dot1flags.StateMachine.SendEvent("Italian"); }
        public void Dot1flags_Deserts() { _dot1flags.StateMachine.SendEvent("Deserts"); }
        public void Dot2_Default() { _dot2.StateMachine.SendEvent("default"); }
        public void Dot2_CountrysFlag() { _dot2.StateMachine.SendEvent("countrys_flag"); }
        public void Dot2DotBTN_Up() { _dot2DotBTN.StateMachine.SendEvent("up"); }
        public void Dot2DotBTN_Dis() { _dot2DotBTN.StateMachine.SendEvent("dis"); }
        public void Dot2flags_Mexican() { _dot2flags.StateMachine.SendEvent("Mexican"); }
        public void Dot2flags_Mediterranean() { _dot2flags.StateMachine.SendEvent("Mediterranean"); }
        public void Dot2flags_Japanese() { _dot2flags.StateMachine.SendEvent("Japanese"); }
        public void Dot2flags_French() { _dot2flags.StateMachine.SendEvent("French"); }
        public void Dot2flags_American() { _dot2flags.StateMachine.SendEvent("American"); }
        public void Dot2flags_Italian() { _dot2flags.StateMachine.SendEvent("Italian"); }
        public void Dot2flags_Deserts() { _dot2flags.StateMachine.SendEvent("Deserts"); }
        public void Dot3_Default() { _dot3.StateMachine.SendEvent("default"); }
        public void Dot3_CountrysFlag() { _dot3.StateMachine.SendEvent("countrys_flag"); }
        public void Dot3DotBTN_Up() { _dot3DotBTN.StateMachine.SendEvent("up"); }
        public void Dot3DotBTN_Dis() { _dot3DotBTN.StateMachine.SendEvent("dis"); }
        public void Dot3flags_Mexican() { _dot3flags.StateMachine.SendEvent("Mexican"); }
        public void Dot3flags_Mediterranean() { _dot3flags.StateMachine.SendEvent("Mediterranean"); }
        public void Dot3flags_Japanese() { _dot3flags.StateMachine.SendEvent("Japanese"); }
        public void Dot3flags_French() { _dot3flags.StateMachine.SendEvent("French"); }
        public void Dot3flags_American() { _dot3flags.StateMachine.SendEvent("American"); }
        public void Dot3flags_Italian() { _dot3flags.StateMachine.SendEvent("Italian"); }
        public void Dot3flags_Deserts() { _dot3flags.StateMachine.SendEvent("Deserts"); }
        public void Dot4_Default() { _dot4.StateMachine.SendEvent("default"); }
        public void Dot4_CountrysFlag() { _dot4.StateMachine.SendEvent("countrys_flag"); }
        public void Dot4DotBTN_Up() { _dot4DotBTN.StateMachine.SendEvent("up"); }
        public void Dot4DotBTN_Dis() { _dot4DotBTN.StateMachine.SendEvent("dis"); }
        public void Dot4flags_Mexican() { _dot4flags.StateMachine.SendEvent("Mexican"); }
        public void Dot4flags_Mediterranean() { _dot4flags.StateMachine.SendEvent("Mediterranean"); }
        public void Dot4flags_Japanese() { _dot4flags.StateMachine.SendEvent("Japanese"); }
        public void Dot4flags_French() { _dot4flags.StateMachine.SendEvent("French"); }
        public void Dot4flags_American() { _dot4flags.StateMachine.SendEvent("American"); }
        public void Dot4flags_Italian() { _dot4flags.StateMachine.SendEvent("Italian"); }
        public void Dot4flags_Deserts() { _dot4flags.StateMachine.SendEvent("Deserts"); }
        /// <summary>
        /// These are the sound events that PlayTruckBackgroundSound picks from by category key, and
        /// it sends empty before each of them.
        /// </summary>
        public void BackgroundSoundsStates_Empty() { _backgroundSoundsStates.StateMachine.SendEvent("empty"); }
        public void BackgroundSoundsStates_AmericanSound() { _backgroundSoundsStates.StateMachine.SendEvent("americanSound"); }
        public void BackgroundSoundsStates_MexicanSound() { _backgroundSoundsStates.StateMachine.SendEvent("mexicanSound"); }
        public void BackgroundSoundsStates_MediteranSound() { _backgroundSoundsStates.StateMachine.SendEvent("mediteranSound"); }
        public void BackgroundSoundsStates_ItalianSound() { _backgroundSoundsStates.StateMachine.SendEvent("italianSound"); }
        public void BackgroundSoundsStates_IndianSound() { _backgroundSoundsStates.StateMachine.SendEvent("indianSound"); }
        public void BackgroundSoundsStates_JapaneseSound() { _backgroundSoundsStates.StateMachine.SendEvent("japaneseSound"); }
        public void BackgroundSoundsStates_FrenchSound() { _backgroundSoundsStates.StateMachine.SendEvent("frenchSound"); }
        public void BackgroundSoundsStates_DessertsSound() { _backgroundSoundsStates.StateMachine.SendEvent("dessertsSound"); }
        public void BackgroundSoundsStates_SpecialSound() { _backgroundSoundsStates.StateMachine.SendEvent("specialSound"); }

        /// <summary>
        /// Lookups run top-down: each FindById is called on a node assigned earlier in this method.
        /// Moving a line above the line that assigns its parent would make the call run on a null
        /// field. Ids are searched under their parent, which is why the four dots can each use
        /// DotBTN and flags.
        /// </summary>
        protected override void InitializeComponents()
        {
            // contentScale is the only node looked up directly on the scene object, and every
            // other node is found beneath it.
            _contentScale = _sceneObject.FindById<BoundsLayoutElementNode>("contentScale");
            _backgroundAnimationStates = _contentScale.FindById<ControlNode>("backgroundAnimationStates");
            _pantrySelect = _contentScale.FindById<ControlNode>("pantrySelect");
            _topPanelContainer = _contentScale.FindById<ControlNode>("topPanelContainer");
            _rightButtonAnimStates = _contentScale.FindById<ControlNode>("rightButtonAnimStates");
            _leftButtonAnimStates = _contentScale.FindById<ControlNode>("leftButtonAnimStates");
            _dotsStatesAnim = _contentScale.FindById<ControlNode>("dotsStatesAnim");
            _backgroundSoundsStates = _contentScale.FindById<ControlNode>("backgroundSoundsStates");
            _backgroundContainer = _backgroundAnimationStates.FindById<ContainerNode>("backgroundContainer");
            _pageContentContainer = _backgroundAnimationStates.FindById<ContainerNode>("pageContentContainer");
            _pantrySelectBtn = _pantrySelect.FindById<ButtonNode>("pantrySelectBtn");
            _topPanelStates = _topPanelContainer.FindById<ControlNode>("topPanelStates");
            _quantityAnimation = _topPanelContainer.FindById<ControlNode>("quantityAnimation");
            _specialTimerStates = _topPanelContainer.FindById<ControlNode>("specialTimerStates");
            _storageBtn = _topPanelContainer.FindById<ButtonNode>("storageBtn");
            _backBtnStates = _topPanelContainer.FindById<ControlNode>("backBtnStates");
            _closeBtnStates = _topPanelContainer.FindById<ControlNode>("closeBtnStates");
            _topPanelSoundStates = _topPanelContainer.FindById<ControlNode>("topPanelSoundStates");
            _theDish = _topPanelContainer.FindById<ControlNode>("theDish");
            _rightBtnStates = _rightButtonAnimStates.FindById<ControlNode>("rightBtnStates");
            _leftBtnStates = _leftButtonAnimStates.FindById<ControlNode>("leftBtnStates");
            _dot1 = _dotsStatesAnim.FindById<ControlNode>("dot1");
            _dot2 = _dotsStatesAnim.FindById<ControlNode>("dot2");
            _dot3 = _dotsStatesAnim.FindById<ControlNode>("dot3");
            _dot4 = _dotsStatesAnim.FindById<ControlNode>("dot4");
            _topPanelBoard = _topPanelStates.FindById<BoundsLayoutElementNode>("topPanelBoard");
            _rewardsContainerStates = _topPanelStates.FindById<ControlNode>("rewardsContainerStates");
            _promoStates = _topPanelStates.FindById<ControlNode>("promoStates");
            _progressBarHolder = _topPanelStates.FindById<RenderStatesNode>("progressBarHolder");
            _quantityGroupStates = _quantityAnimation.FindById<ControlNode>("quantityGroupStates");
            _specialTimer = _specialTimerStates.FindById<ContainerNode>("specialTimer");
            _storageBtnStates = _storageBtn.FindById<ControlNode>("storageBtnStates");
            _backBtn = _backBtnStates.FindById<ButtonNode>("backBtn");
            // The close button's id is CloseBtn with a capital C, unlike most ids here, so it must
            // be written that way to match.
            _closeBtn = _closeBtnStates.FindById<ButtonNode>("CloseBtn");
            _smallDishHolder = _theDish.FindById<ContainerNode>("smallDishHolder");
            _rightBtn = _rightBtnStates.FindById<ButtonNode>("rightBtn");
            _leftBtn = _leftBtnStates.FindById<ButtonNode>("leftBtn");
            // The same ids are used under each dot node, so the parent the lookup runs on decides
            // which dot's button or flags node comes back.
            _dot1DotBTN = _dot1.FindById<ButtonNode>("DotBTN");
            _dot2DotBTN = _dot2.FindById<ButtonNode>("DotBTN");
            _dot3DotBTN = _dot3.FindById<ButtonNode>("DotBTN");
            _dot4DotBTN = _dot4.FindById<ButtonNode>("DotBTN");
            _dot1flags = _dot1.FindById<ControlNode>("flags");
            _dot2flags = _dot2.FindById<ControlNode>("flags");
            _dot3flags = _dot3.FindById<ControlNode>("flags");
            _dot4flags = _dot4.FindById<ControlNode>("flags");
            // The info button and cooking points node are found under the top panel board, so the
            // board must be assigned first, as it is above.
            _infoBtn = _topPanelBoard.FindById<ButtonNode>("infoBtn");
            _cookingPointsStates = _topPanelBoard.FindById<ControlNode>("CookingPointsStates");
            _rewardPlaceholder = _rewardsContainerStates.FindById<ContainerNode>("rewardPlaceholder");
            _craftedDishesAmount = _quantityGroupStates.FindById<ContainerNode>("craftedDishesAmount");
            _timer = _specialTimer.FindById<MultilineBitmapTextNode>("timer");
            _textLineBottom = _cookingPointsStates.FindById<BitmapTextNode>("textLineBottom");
            _textLineTop = _cookingPointsStates.FindById<BitmapTextNode>("textLineTop");
            _craftedDishesCount = _craftedDishesAmount.FindById<BitmapTextNode>("craftedDishesCount");
            _totalDishesCount = _craftedDishesAmount.FindById<BitmapTextNode>("totalDishesCount");
            // The base class lookups run only after this class's own fields have been set.
            base.InitializeComponents();
        }

        /// <summary>
        /// These are the event names sent to the state machines. Intro and Outro are what the async
        /// animation methods post, and every value equals the literal used by the matching
        /// NodeEvents method, so changing one without the other splits the two paths.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string Intro = "intro";
            public const string Outro = "outro";
            public const string Static = "static";
            public const string Up = "up";
            public const string Disabled = "disabled";
            public const string Empty = "empty";
            public const string Hide = "hide";
            public const string Show = "show";
            public const string IdleState = "idleState";
            public const string On = "on";
            public const string Enabled = "enabled";
            public const string CountrysFlag = "countrys_flag";
            public const string Dis = "dis";
            public const string Mexican = "Mexican";
            public const string Mediterranean = "Mediterranean";
            public const string Japanese = "Japanese";
            public const string French = "French";
            public const string American = "American";
            public const string Italian = "Italian";
            public const string Deserts = "Deserts";
            public const string AmericanSound = "americanSound";
            public const string MexicanSound = "mexicanSound";
            public const string MediteranSound = "mediteranSound";
            public const string ItalianSound = "italianSound";
            public const string IndianSound = "indianSound";
            public const string JapaneseSound = "japaneseSound";
            public const string FrenchSound = "frenchSound";
            public const string DessertsSound = "dessertsSound";
            public const string SpecialSound = "specialSound";
        }
        #endregion
    }
}
