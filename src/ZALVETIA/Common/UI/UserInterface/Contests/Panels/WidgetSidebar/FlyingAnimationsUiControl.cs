/*
 * Controls the flying-items animation in the widget sidebar. InitializeComponents resolves a chain
 * of three nested nodes, and the innermost of them is exposed as ImageContainer for callers'
 * content. The animations are driven by sending the hide, shaking and explosion events to the
 * flyingItems state machine. There are two ways to send them: asynchronous methods that post the
 * event and return a cancellable task, and synchronous ones that just send it.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Contests.Panels.WidgetSidebar
{
    [SceneResource("WidgetSidebar/FlyingAnimations/flyingItemsMc", SceneAspect.Independent)]
    public class FlyingAnimationsUiControl : LayoutElementUiControl
    {
        #region States
        public static class States
        {
            public const string Hide = "hide";
            public const string Shaking = "shaking";
            public const string Explosion = "explosion";
        }
        #endregion

        #region Private variables
        protected ControlNode _flyingItems;
        protected ColorCorrectionNode _item_big;
        protected ContainerNode _shakingPlaceholder;
        #endregion

        #region Properties
        /// <summary>
        /// The returned node is nested inside item_big, which itself sits under flyingItems, so
        /// anything placed here is inside the animated item.
        /// </summary>
        public ContainerNode ImageContainer
        {
            get => _shakingPlaceholder;
        }
        #endregion

        public FlyingAnimationsUiControl(BoundsLayoutElementNode rootNode)
            : base(rootNode)
        {

        }

        #region Public methods
        /// <summary>
        /// Posts the same event string as FlyingItems_Explosion but returns the task from
        /// PostStateMachineEventAsync, passing the caller's token along. This lets callers await
        /// the transition.
        /// </summary>
        public Task ShowExplosionAnimationAsync(CancellationToken cancellationToken)
        {
            return _flyingItems.PostStateMachineEventAsync("explosion", cancellationToken);
        }

        /// <summary>
        /// Despite the name, this posts only the shaking event, the same one FlyingItems_Shaking
        /// sends without waiting.
        /// </summary>
        public Task ShowFullAnimationAsync(CancellationToken cancellationToken)
        {
            return _flyingItems.PostStateMachineEventAsync("shaking", cancellationToken);
        }

        //FlyingAnimations/flyingItems/hide
        public void FlyingItems_Hide()
        {
            _flyingItems.StateMachine.SendEvent("hide");
        }

        //FlyingAnimations/flyingItems/shaking
        public void FlyingItems_Shaking()
        {
            _flyingItems.StateMachine.SendEvent("shaking");
        }

        //FlyingAnimations/flyingItems/explosion
        public void FlyingItems_Explosion()
        {
            _flyingItems.StateMachine.SendEvent("explosion");
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Lookups must stay in this order, because each node is searched for inside the previous
        /// one. base.InitializeComponents is called last.
        /// </summary>
        protected override void InitializeComponents()
        {
            // ControlNode
            _flyingItems = _sceneObject.FindById<ControlNode>("flyingItems");
            // ColorCorrectionNode
            _item_big = _flyingItems.FindById<ColorCorrectionNode>("item_big");
            // ContainerNode
            _shakingPlaceholder = _item_big.FindById<ContainerNode>("shakingPlaceholder");

            base.InitializeComponents();
        }
        #endregion
    }
}
