/*
 * Drives the set-complete popup scene. InitializeComponents looks up the root setCompleteStates
 * state machine and its child nodes once, and the getters hand those nodes to callers so they can
 * fill in the background, title, reward icons and layout content. Callers start the popup with
 * ShowPopupIntroAnimation, can set the set name with UpdateSetTitle, and listen to the claim
 * button through ClaimButtonClicked. ClosePopupWithOutroAsync returns an awaitable task, while the
 * other state methods send their event without waiting. Members that touch a node need
 * InitializeComponents to have run first.
 */
namespace ZALVETIA.Common.UI.UserInterface.Snaps
{
    using ZALVETIA.Common.UI.UserInterface.Popups;
    using ZALVETIA.Common.UI.UserInterface.Snaps.Models;
    using Monosyne.Ext;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Layout;
    using Monosyne.Scene.V3.Widgets;
    using Slots.Common.Scene.Resources;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    [SceneResource("Snaps/SetComplete/scene.object")]
    public class SnapsSetCompletePopupUiControl : PopupV3Layout<SnapsPopUpScreenResult>
    {
        /// <summary>
        /// Hide, Intro, Static and Outro are sent to setCompleteStates, and Up and Dismis to
        /// claimButton; changing a value changes the event name the scene receives.
        /// </summary>
        public static class States
        {
            public const string Hide = "hide";
            public const string Intro = "intro";
            public const string Static = "static";
            public const string Outro = "outro";
            public const string Up = "up";
            public const string Dismis = "dismis";
        }
        #region [ UI Fields ]

        /// <summary>The root state machine.</summary>
        protected ControlNode _setCompleteStates;

        /// <summary>Path: ControlNode coinsAnimationHolder</summary>
        protected ControlNode _coinsAnimationHolder;

        /// <summary>Path: setCompleteStates → RenderStatesNode popupBackgroundHolder</summary>
        protected RenderStatesNode _popupBackgroundHolder;

        /// <summary>Path: setCompleteStates → RenderStatesNode popupTitleBackgroundHolder</summary>
        protected RenderStatesNode _popupTitleBackgroundHolder;

        /// <summary>Path: setCompleteStates → RenderStatesNode popupTitleTextHolder</summary>
        protected RenderStatesNode _popupTitleTextHolder;

        /// <summary>Path: setCompleteStates → MultilineBitmapTextNode setText</summary>
        protected MultilineBitmapTextNode _setText;

        /// <summary>Path: setCompleteStates → RenderStatesNode layoutPlaceholder</summary>
        protected RenderStatesNode _layoutPlaceholder;

        /// <summary>Path: setCompleteStates → ButtonNode claimButton</summary>
        protected ButtonNode _claimButton;

        /// <summary>Path: setCompleteStates → LinearLayoutGroupNode setReward</summary>
        protected LinearLayoutGroupNode _setReward;

        #endregion

        /// <summary>The holder for all coin animations separated from the popup as some of them have their own bg and need to overlap popup.</summary>
        public ContainerNode CoinsAnimationHolder => _coinsAnimationHolder;

        /// <summary>The <see cref="RenderStatesNode"/> containing the popup background image.</summary>
        public ContainerNode PopupBackgroundHolder => _popupBackgroundHolder;

        /// <summary>The <see cref="LinearLayoutGroupNode"/> containing the popup reward's icons.</summary>
        public LinearLayoutGroupNode BenefitsIconsHolder => _setReward;

        /// <summary>The <see cref="RenderStatesNode"/> containing the popup title's bitmap text.</summary>
        public ContainerNode PopupTitleTextHolder => _popupTitleTextHolder;

        /// <summary>The <see cref="RenderStatesNode"/> containing the Popup title background.</summary>
        public ContainerNode PopupTitleBackgroundHolder => _popupTitleBackgroundHolder;

        /// <summary>
        /// Exposes the layoutPlaceholder node only as a ContainerNode, like the other holder
        /// getters.
        /// </summary>
        public ContainerNode LayoutHolder => _layoutPlaceholder;

        /// <summary>
        /// Handlers are attached straight to the button's Clicked event rather than stored here, so
        /// subscribing before InitializeComponents fails on the still-null _claimButton.
        /// </summary>
        public event Action ClaimButtonClicked
        {
            add { _claimButton.Clicked += value; }
            remove { _claimButton.Clicked -= value; }
        }

        public SnapsSetCompletePopupUiControl(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Unlike SetCompleteStates_Outro, this posts the outro event through
        /// PostStateMachineEventAsync with the given token and returns that task, so a caller can
        /// await it.
        /// </summary>
        public Task ClosePopupWithOutroAsync(CancellationToken token)
        {
            return _setCompleteStates.PostStateMachineEventAsync(States.Outro, token);
        }

        /// <summary>
        /// Has the same effect as calling SetCompleteStates_Intro directly.
        /// </summary>
        public void ShowPopupIntroAnimation()
        {
            SetCompleteStates_Intro();
        }

        /// <summary>
        /// Writes the string straight into setText's text renderer; the value is not checked or
        /// changed, so an empty or null title is passed on as is.
        /// </summary>
        public void UpdateSetTitle(string setTitle)
        {
            _setText.TextRenderer.Text = setTitle;
        }

        /// <summary>
        /// Returns true for every back-navigation request, without sending any state event or
        /// closing the popup.
        /// </summary>
        public override bool OnNavigateBack()
        {
            return true;
        }

        public void SetCompleteStates_Hide()
        {
            _setCompleteStates.StateMachine.SendEvent(States.Hide);
        }

        public void SetCompleteStates_Intro()
        {
            _setCompleteStates.StateMachine.SendEvent(States.Intro);
        }

        public void SetCompleteStates_Static()
        {
            _setCompleteStates.StateMachine.SendEvent(States.Static);
        }

        public void SetCompleteStates_Outro()
        {
            _setCompleteStates.StateMachine.SendEvent(States.Outro);
        }

        public void ClaimButton_Up()
        {
            _claimButton.StateMachine.SendEvent(States.Up);
        }

        public void ClaimButton_Dismis()
        {
            _claimButton.StateMachine.SendEvent(States.Dismis);
        }

        /// <summary>
        /// setCompleteStates and coinsAnimationHolder are found from the scene root and the rest
        /// inside setCompleteStates, so setCompleteStates must be looked up first. All fields are
        /// set before base.InitializeComponents runs, so they already hold their nodes when the
        /// base method executes.
        /// </summary>
        protected override void InitializeComponents()
        {
            _setCompleteStates = _sceneObject.FindById<ControlNode>("setCompleteStates");
            _coinsAnimationHolder = _sceneObject.FindById<ControlNode>("coinsAnimationHolder");
            _popupBackgroundHolder = _setCompleteStates.FindById<RenderStatesNode>("popupBackgroundHolder");
            _popupTitleBackgroundHolder = _setCompleteStates.FindById<RenderStatesNode>("popupTitleBackgroundHolder");
            _popupTitleTextHolder = _setCompleteStates.FindById<RenderStatesNode>("popupTitleTextHolder");
            _setText = _setCompleteStates.FindById<MultilineBitmapTextNode>("setText");
            _layoutPlaceholder = _setCompleteStates.FindById<RenderStatesNode>("layoutPlaceholder");
            _claimButton = _setCompleteStates.FindById<ButtonNode>("claimButton");
            _setReward = _setCompleteStates.FindById<LinearLayoutGroupNode>("setReward");
            base.InitializeComponents();
        }
    }
}
