/*
 * Wraps the small-win popup scene and exposes its close button, coin animation holder and reward
 * row to callers. InitializeComponents resolves the nodes by id, each search scoped to a node
 * found earlier. OnInitialize then turns a close-button click into the CloseAction event. The
 * popup creates its own Animator on FramePulse and disposes it with the popup.
 */
using System;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.Utilities;
using ZALVETIA.Common.UserInterface.Widgets.SwipeTable;
using Monosyne;
using Monosyne.Ext.Utils;
using Monosyne.Fsm;
using Monosyne.Messaging;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils.Raii;
using Slots.Common.Models;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Text;

namespace ZALVETIA.Common.UI.UserInterface.XBlast
{
    /// <summary>
    /// Binds this control to the scene object file at this path.
    /// </summary>
    [SceneResource("XBlast/SmallWin/screen.object")]
    public class XBlastGameSmallWinPopup : PopupV3Layout<Unit>
    {
        public static class States
        {
            /// <summary>
            /// Holds the same value as the literal that CloseButton_Up sends.
            /// </summary>
            public const string Up = "up";
        }

        /// <summary>
        /// Raised on every close-button click; with no subscriber the click does nothing.
        /// </summary>
        public event Action CloseAction;
        /// <summary>
        /// Owned by the popup: created in the constructor and released only when Dispose runs with
        /// disposing true.
        /// </summary>
        private readonly Animator _animator;
		
        protected ControlNode _smallWinPopup;
        protected RenderStatesNode _scaleReward;
        protected ButtonNode _closeButton;
        protected ContainerNode _coinsAnimationHolder;
        protected LinearLayoutGroupNode _smallWinPrizeHolder;

        public ContainerNode CoinsAnimationHolder
        {
            get { return _coinsAnimationHolder; }
        }

        public LinearLayoutGroupNode RewardHolder
        {
            get { return _smallWinPrizeHolder; }
        }

        public XBlastGameSmallWinPopup(ContainerNode node) : base(node)
        {
            _animator = new Animator(FramePulse);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Needs _closeButton to be set already by InitializeComponents, or this subscription
            // fails.
            _closeButton.Clicked += () => CloseAction?.Invoke();
        }

        protected override void Dispose(bool disposing)
        {
            // Managed objects are released only on an explicit dispose, not on a finalizer pass.
            if (disposing)
            {
                _animator.Dispose();
            }

            base.Dispose(disposing);
        }

        public void CloseButton_Up()
        {
            // Forces the close button's state machine into its "up" state directly, without a
            // click.
            _closeButton.StateMachine.SendEvent("up");
        }

        protected override void InitializeComponents()
        {
            // Each later lookup searches inside a node found earlier, so the order here matters:
            // scaleReward must exist before the prize holder can be found inside it.
            _smallWinPopup = _sceneObject.FindById<ControlNode>("SmallWinPopup");
            _scaleReward = _smallWinPopup.FindById<RenderStatesNode>("scaleReward");
            _closeButton = _smallWinPopup.FindById<ButtonNode>("CloseButton");
            _coinsAnimationHolder = _smallWinPopup.FindById<ContainerNode>("coinsAnimationHolder");
            _smallWinPrizeHolder = _scaleReward.FindById<LinearLayoutGroupNode>("smallWinPrizeHolder");

            base.InitializeComponents();
        }
    }
}
