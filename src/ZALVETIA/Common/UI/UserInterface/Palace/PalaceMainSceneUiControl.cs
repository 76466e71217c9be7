/*
 * Runs the main palace scene as a popup layout: it resolves about thirty named holder nodes and
 * buttons from the scene object and exposes them so other code can attach its own content. It also
 * owns a parallax widget that moves the two cloud layers. The widget is created in OnInitialize,
 * updated on every frame pulse, and released in Dispose. The close button has two kinds of block,
 * one silent and one visible, and back navigation is refused while either is active. Dimming,
 * clouds and new-item animators are driven by events sent to the state machines of specific nodes,
 * and the async variants skip events whose target state is already active.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.UserInterface.Palace.Walkthrough;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;
using ZALVETIA.Common.UI;
using Slots.Common.Widgets;
using Monosyne.Ext;
using Monosyne.Components;

namespace ZALVETIA.Common.UI.UserInterface.Palace
{
    [SceneResource("Palace/UiComponents/sceneMain.object")]
    public class PalaceMainSceneUiControl : PopupV3Layout<Unit>,
        IPalaceMainSceneUiControl,
        IDimableWalkthroughComponent
    {
        /// <summary>
        /// These names are used both as constants by the async methods and as string literals by
        /// the event methods further down, so the two have to stay in step.
        /// </summary>
        public static class States
        {
            public const string Default = "default"; // "default" 
            public const string Show = "show"; // "show" 
            public const string Hide = "hide"; // "hide" 
            public const string On = "on"; // "on" 
            public const string Off = "off"; // "off" 
            public const string Dimmed = "dimmed"; // "dimmed" 
            public const string ShowTooltip = "showTooltip"; // "showTooltip" 
            public const string HideTooltip = "hideTooltip"; // "hideTooltip" 
            public const string Up = "up"; // "up" 
            public const string Disable = "disable"; // "disable" 
            public const string ShowClouds = "showClouds"; // "showClouds" 
            public const string HideClouds = "hideClouds"; // "hideClouds" 
        }

        /// <summary>
        /// Stays null until OnInitialize runs, so reading or setting ParallaxBindingNode before
        /// then throws.
        /// </summary>
        private ParallaxWidget _parallaxWidget; //add right away in init to have parallax in background during scene show animation

        protected ControlNode _tileAnimator;
        protected LinearLayoutGroupNode _buildingHolder;
        protected ControlNode _touchInputScrollNodeHolder;
        protected ControlNode _arrowsHolder;
        protected ControlNode _palaceDimmed;
        protected ContainerNode _sideBarButtonHolder;
        protected ControlNode _sideBarHolder;
        protected ContainerNode _timeBonusPanelHolder;
        protected ContainerNode _dailyDashPromoHolder;
        protected ContainerNode _starsBalanceBarHolder;
        protected ContainerNode _chapterProgressBarHolder;
        protected ContainerNode _leavesProgressBarHolder;
        protected ControlNode _touchHookHolder;
        protected ContainerNode _palaceMenuHolder;
        protected ControlNode _sceneBonusRoundPanelHolder;
        protected ControlNode _palaceIconPlaceHolderDim;
        protected ControlNode _touchAllHookHolder;
        protected ControlNode _xBtnDim;
        protected ControlNode _cloudsAnimation;
        protected ControlNode _walkthroughHolder;
        protected ControlNode _coinsAnimationHolder;
        protected ControlNode _backgroundHolder;
        protected ControlNode _backHolder;
        protected ControlNode _frontHolder;
        protected ControlNode _middleHolder0;
        protected ControlNode _middleHolder1;
        protected RenderStatesNode _palaceIconPlaceHolder;
        protected ControlNode _xBtnState;
        protected ButtonNode _xBtn;
        protected ButtonNode _btnMissOut;
        protected ButtonNode _buildAll;

        public override OrientationInPortrait OrientationInPortrait => OrientationInPortrait.Landscape;

        /// <summary>
        /// True for either kind of block set by DisableCloseButton: the visible "disable" state or
        /// the silent Disabled flag.
        /// </summary>
        private bool _isCloseButtonBlocked => _xBtn.IsInState("disable") || _xBtn.Disabled;

        /// <summary>
        /// While the close button is blocked, the method returns true right away and never reaches
        /// the base handling, so back navigation cannot get round a blocked close button.
        /// </summary>
        public override bool OnNavigateBack()
        {
            if (_isCloseButtonBlocked)
            {
                return true;
            }

            return base.OnNavigateBack();
        }

        public ContainerNode BackgroundHolder => _backgroundHolder;
        public ContainerNode FrontBackgroundHolder => _frontHolder;
        public ContainerNode SmallCloudsHolder => _middleHolder0;
        public ContainerNode BigCloudsHolder => _middleHolder1;
        public LinearLayoutGroupNode BuildingHolder => _buildingHolder;
        public ContainerNode RegularItemsPanelHolder => _sideBarHolder;
        public ContainerNode ChapterProgressBarHolder => _chapterProgressBarHolder;
        public ContainerNode LeavesProgressBarHolder => _leavesProgressBarHolder;
        public ContainerNode StarsBalanceHolder => _starsBalanceBarHolder;
        public ContainerNode MenuHolder => _palaceMenuHolder;
        public ControlNode TouchHookHolder => _touchHookHolder;
        public ContainerNode TimeBonusHolder => _timeBonusPanelHolder;
        public ControlNode CoinsAnimationHolder => _coinsAnimationHolder;
        public ContainerNode BonusRoundItemsHolder => _sceneBonusRoundPanelHolder;
        public ControlNode NavigationButtonsHolder => _arrowsHolder;
        public ContainerNode TouchInputScrollNodeHolder => _touchInputScrollNodeHolder;
        public ContainerNode WalkthroughHolder => _walkthroughHolder;
        public ContainerNode BuildButtonHolder => _sideBarButtonHolder;
        public ContainerNode StarButtonHolder => _dailyDashPromoHolder;
        public ControlNode StarTooltipTouchHookHolder => _touchAllHookHolder;
        public ButtonNode CloseBtn => _xBtn;
        public ButtonNode MissOutBtn => _btnMissOut;
        public ButtonNode BuildAllBtn => _buildAll;

        /// <summary>
        /// Forwards to the parallax widget, so this property is only usable between OnInitialize
        /// and Dispose.
        /// </summary>
        public ContainerNode ParallaxBindingNode
        {
            get => _parallaxWidget.BindingNode;
            set => _parallaxWidget.BindingNode = value;
        }

        public PalaceMainSceneUiControl(ContainerNode node) : base(node) { }

        /// <summary>
        /// Clears the silent flag and sends "up", which undoes both kinds of block that
        /// DisableCloseButton can set.
        /// </summary>
        public void EnableCloseButton()
        {
            _xBtn.Disabled = false;
            XBtn_Up();
        }

        /// <summary>
        /// A silent block only sets Disabled and leaves the button's look unchanged; a visible
        /// block sends "disable" and does not touch the flag. Either one makes
        /// _isCloseButtonBlocked true.
        /// </summary>
        public void DisableCloseButton(bool isSilentBlock)
        {
            if (isSilentBlock)
            {
                _xBtn.Disabled = true;
            }
            else
            {
                XBtn_Disable();
            }
        }

        /// <summary>
        /// The base runs first, and the holder nodes have been resolved by then, because the cloud
        /// holders and their bounding rects are used straight away.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The small-clouds and big-clouds holders are added with different factors, 0.15 and
            // 0.3, so the two layers react to the parallax by different amounts.
            _parallaxWidget = new ParallaxWidget(Game, ParallaxMovement.TargetToCenter);
            _parallaxWidget.AddLayout(_middleHolder0, _middleHolder0.BoundingRect, 0.15f);
            _parallaxWidget.AddLayout(_middleHolder1, _middleHolder1.BoundingRect, 0.3f);
            // Updates every frame until Dispose removes it from FramePulsate.
            FramePulse.FramePulsate += OnFramePulsate;
        }

        /// <summary>
        /// Passes the game time and this control's own transform to the widget each frame, with an
        /// empty model collection.
        /// </summary>
        private void OnFramePulsate(float time)
        {
            _parallaxWidget.Update(Game.GameTime, TransformModel, EmptyModelCollection);
        }

        /// <summary>
        /// If the dim already reports the show state, a completed task is returned and no event is
        /// posted, so repeated calls do not restart the animation.
        /// </summary>
        public Task ShowScreenDim()
        {
            if (_palaceDimmed.IsInState(States.Show))
                return Task.CompletedTask;

            return _palaceDimmed.PostStateMachineEventAsync(States.Show);
        }

        /// <summary>
        /// Mirrors ShowScreenDim: no event is posted when the dim is already in the hide state.
        /// </summary>
        public Task HideScreenDim()
        {
            if (_palaceDimmed.IsInState(States.Hide))
                return Task.CompletedTask;

            return _palaceDimmed.PostStateMachineEventAsync(States.Hide);
        }

        /// <summary>
        /// The animator is added under the icon placeholder, which sits inside
        /// palaceIconPlaceHolderDim, so dim events sent to that parent also affect it.
        /// </summary>
        public void AttachNewItemAnimator(PalaceNewItemAnimationContainerUiControl animationUiControl)
        {
            _palaceIconPlaceHolder.AddChild(animationUiControl);
        }

        /// <summary>
        /// Removed animators are disposed, so a caller must not keep or re-attach them afterwards;
        /// the same applies to RemoveNewItemAnimator.
        /// </summary>
        public void RemoveAllNewItemAnimator()
        {
            _palaceIconPlaceHolder.RemoveAllChildren(Monosyne.Components.ComponentRemoveMode.Dispose);
        }

        public void RemoveNewItemAnimator(PalaceNewItemAnimationContainerUiControl animationUiControl)
        {
            _palaceIconPlaceHolder.RemoveChild(animationUiControl, ComponentRemoveMode.Dispose);
        }

        /// <summary>
        /// Posts "showClouds" only when the clouds are not already in that state, and otherwise
        /// returns a completed task.
        /// </summary>
        public Task ShowFullScreenClouds()
        {
            if (!_cloudsAnimation.IsInState(States.ShowClouds))
            {
                return _cloudsAnimation.PostStateMachineEventAsync(States.ShowClouds);
            }

            return Task.CompletedTask;
        }

        public Task HideFullScreenClouds()
        {
            if (!_cloudsAnimation.IsInState(States.HideClouds))
            {
                return _cloudsAnimation.PostStateMachineEventAsync(States.HideClouds);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// The palace dim is switched with a plain SendEvent and is not awaited; only the xBtnDim
        /// transition is returned, so the token cancels only that part.
        /// </summary>
        public Task DimUiComponent(CancellationToken token)
        {
            PalaceDimmed_Show();
            return _xBtnDim.PostStateMachineEventAsync(States.On, token);
        }

        /// <summary>
        /// Mirrors DimUiComponent: the palace dim is hidden right away, and the returned task
        /// tracks only the "off" transition of xBtnDim.
        /// </summary>
        public Task UndimUiComponent(CancellationToken token)
        {
            PalaceDimmed_Hide();
            return _xBtnDim.PostStateMachineEventAsync(States.Off, token);
        }

        /// <summary>
        /// Both highlight methods are part of the walkthrough interface and do nothing for this
        /// scene.
        /// </summary>
        public void HighlightComponent() { }

        public void UnhighlightComponent() { }

        /// <summary>
        /// Only the parallax widget and its frame update are released here; the scene nodes are left
        /// to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The handler is unsubscribed before the widget is disposed, so no frame pulse can
            // reach a disposed widget; the null check covers a control that was never initialized.
            if (disposing)
            {
                FramePulse.FramePulsate -= OnFramePulsate;
                _parallaxWidget?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// These wrappers send string literals that equal the States values, for example "show"
        /// here and States.Show in ShowScreenDim.
        /// </summary>
        public void PalaceDimmed_Default()
        {
            _palaceDimmed.StateMachine.SendEvent("default");
        }
        public void PalaceDimmed_Show()
        {
            _palaceDimmed.StateMachine.SendEvent("show");
        }
        public void PalaceDimmed_Hide()
        {
            _palaceDimmed.StateMachine.SendEvent("hide");
        }

        public void PalaceIconPlaceHolderDim_Default()
        {
            _palaceIconPlaceHolderDim.StateMachine.SendEvent("default");
        }
        public void PalaceIconPlaceHolderDim_On()
        {
            _palaceIconPlaceHolderDim.StateMachine.SendEvent("on");
        }
        public void PalaceIconPlaceHolderDim_Off()
        {
            _palaceIconPlaceHolderDim.StateMachine.SendEvent("off");
        }
        public void PalaceIconPlaceHolderDim_Dimmed()
        {
            _palaceIconPlaceHolderDim.StateMachine.SendEvent("dimmed");
        }

        public void XBtnDim_Default()
        {
            _xBtnDim.StateMachine.SendEvent("default");
        }
        public void XBtnDim_On()
        {
            _xBtnDim.StateMachine.SendEvent("on");
        }
        public void XBtnDim_Off()
        {
            _xBtnDim.StateMachine.SendEvent("off");
        }
        public void XBtnDim_Dimmed()
        {
            _xBtnDim.StateMachine.SendEvent("dimmed");
        }

        public void XBtnState_Show()
        {
            _xBtnState.StateMachine.SendEvent("show");
        }
        public void XBtnState_Default()
        {
            _xBtnState.StateMachine.SendEvent("default");
        }
        public void XBtnState_ShowTooltip()
        {
            _xBtnState.StateMachine.SendEvent("showTooltip");
        }
        public void XBtnState_HideTooltip()
        {
            _xBtnState.StateMachine.SendEvent("hideTooltip");
        }
        /// <summary>
        /// XBtn_Up and XBtn_Disable are the visible halves of EnableCloseButton and
        /// DisableCloseButton; calling them directly bypasses the Disabled flag.
        /// </summary>
        public void XBtn_Up()
        {
            _xBtn.StateMachine.SendEvent("up");
        }
        public void XBtn_Disable()
        {
            _xBtn.StateMachine.SendEvent("disable");
        }
        public void BtnMissOut_Up()
        {
            _btnMissOut.StateMachine.SendEvent("up");
        }
        public void BuildAll_Up()
        {
            _buildAll.StateMachine.SendEvent("up");
        }
        public void CloudsAnimation_Default()
        {
            _cloudsAnimation.StateMachine.SendEvent("default");
        }
        public void CloudsAnimation_ShowClouds()
        {
            _cloudsAnimation.StateMachine.SendEvent("showClouds");
        }
        public void CloudsAnimation_HideClouds()
        {
            _cloudsAnimation.StateMachine.SendEvent("hideClouds");
        }

        /// <summary>
        /// Lookups are nested: the background and cloud holders are found inside tileAnimator, the
        /// icon placeholder inside palaceIconPlaceHolderDim, and xBtnState inside xBtnDim, with the
        /// three buttons inside xBtnState. Each parent therefore has to be resolved first, and the
        /// base call comes last.
        /// </summary>
        protected override void InitializeComponents()
        {
            _tileAnimator = _sceneObject.FindById<ControlNode>("tileAnimator");
            _buildingHolder = _sceneObject.FindById<LinearLayoutGroupNode>("buildingHolder");
            _touchInputScrollNodeHolder = _sceneObject.FindById<ControlNode>("touchInputScrollNodeHolder");
            _arrowsHolder = _sceneObject.FindById<ControlNode>("arrowsHolder");
            _palaceDimmed = _sceneObject.FindById<ControlNode>("palaceDimmed");
            _sideBarButtonHolder = _sceneObject.FindById<ContainerNode>("sideBarButtonHolder");
            _sideBarHolder = _sceneObject.FindById<ControlNode>("sideBarHolder");
            _timeBonusPanelHolder = _sceneObject.FindById<ContainerNode>("timeBonusPanelHolder");
            _dailyDashPromoHolder = _sceneObject.FindById<ContainerNode>("dailyDashPromoHolder");
            _starsBalanceBarHolder = _sceneObject.FindById<ContainerNode>("starsBalanceBarHolder");
            _chapterProgressBarHolder = _sceneObject.FindById<ContainerNode>("chapterProgressBarHolder");
            _leavesProgressBarHolder = _sceneObject.FindById<ContainerNode>("leavesProgressBarHolder");
            _touchHookHolder = _sceneObject.FindById<ControlNode>("touchHookHolder");
            _palaceMenuHolder = _sceneObject.FindById<ContainerNode>("palaceMenuHolder");
            _sceneBonusRoundPanelHolder = _sceneObject.FindById<ControlNode>("sceneBonusRoundPanelHolder");
            _palaceIconPlaceHolderDim = _sceneObject.FindById<ControlNode>("palaceIconPlaceHolderDim");
            _touchAllHookHolder = _sceneObject.FindById<ControlNode>("touchAllHookHolder");
            _xBtnDim = _sceneObject.FindById<ControlNode>("xBtnDim");
            _cloudsAnimation = _sceneObject.FindById<ControlNode>("cloudsAnimation");
            _walkthroughHolder = _sceneObject.FindById<ControlNode>("walkthroughHolder");
            _coinsAnimationHolder = _sceneObject.FindById<ControlNode>("coinsAnimationHolder");
            _backgroundHolder = _tileAnimator.FindById<ControlNode>("backgroundHolder");
            _backHolder = _tileAnimator.FindById<ControlNode>("backHolder");
            _frontHolder = _tileAnimator.FindById<ControlNode>("frontHolder");
            _middleHolder0 = _tileAnimator.FindById<ControlNode>("middleHolder0");
            _middleHolder1 = _tileAnimator.FindById<ControlNode>("middleHolder1");
            _palaceIconPlaceHolder = _palaceIconPlaceHolderDim.FindById<RenderStatesNode>("palaceIconPlaceHolder");
            _xBtnState = _xBtnDim.FindById<ControlNode>("xBtnState");
            _xBtn = _xBtnState.FindById<ButtonNode>("xBtn");
            _btnMissOut = _xBtnState.FindById<ButtonNode>("btnMissOut");
            _buildAll = _xBtnState.FindById<ButtonNode>("buildAll");

            base.InitializeComponents();
        }
    }
}
