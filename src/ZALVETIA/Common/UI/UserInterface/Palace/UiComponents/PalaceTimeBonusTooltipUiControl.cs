/*
 * Wraps the bonus tooltip scene object: a dim layer holding a tooltip panel, which contains a
 * masked item strip, a paging row and a swipe area. InitializeComponents resolves these nodes from
 * the top of the tree down. OnInitialize then forwards raw touch events from the swipe area to
 * OnTouchEvent subscribers. Callers fill ItemsHolder and DotsHolder, read ViewportWidth, and drive
 * the dim and tooltip state machines through the Dim_ and Tooltip_ methods.
 */
using System;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Palace.UiComponents
{
    [SceneResource("Palace/UiComponents/bonusTooltip.object")]
    public class PalaceTimeBonusTooltipUiControl : UiControl
    {
        protected ControlNode _dim;
        protected ControlNode _tooltip;
        protected MaskTextureNode _maskHolder;
        protected LinearLayoutGroupNode _holderPaging;
        protected WidgetNode _swipeArea;
        protected RenderStatesNode _layoutHolder;
        protected LinearLayoutGroupNode _itemHolderLayout;

        public LinearLayoutGroupNode ItemsHolder => _itemHolderLayout;
        public LinearLayoutGroupNode DotsHolder => _holderPaging;

        /// <summary>
        /// Reads the bounding rect of layoutHolder, the node inside the mask, each time it is
        /// called, so it reflects the current layout.
        /// </summary>
        public int ViewportWidth => _layoutHolder.BoundingRect.Width;

        /// <summary>
        /// Tests only the "hidden" state. "hide", which Tooltip_Hide sends, is a different id, so
        /// IsHidden is false while the tooltip is in that state.
        /// </summary>
        public bool IsHidden => _tooltip.IsInState(States.Hidden);

        /// <summary>
        /// Raised once for every touch event on the swipe area, carrying the engine's event object
        /// as it was received.
        /// </summary>
        public event Action<Monosyne.Events.AbstractTouchEvent> OnTouchEvent;

        public PalaceTimeBonusTooltipUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Needs _swipeArea from InitializeComponents. The handler is an anonymous delegate that is
        /// not stored, so it cannot be unsubscribed later.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            //Initialize event delegates
            _swipeArea.TouchEvent += delegate(WidgetNode node, Monosyne.Events.AbstractTouchEvent @event)
            {
                // The null-conditional call makes a touch with no subscribers a no-op.
                OnTouchEvent?.Invoke(@event);
            };
        }

        #region Dim state area

        public void Dim_Default()
        {
            _dim.StateMachine.SendEvent(States.Default);
        }

        public void Dim_On()
        {
            _dim.StateMachine.SendEvent(States.On);
        }

        public void Dim_Off()
        {
            _dim.StateMachine.SendEvent(States.Off);
        }

        public void Dim_Dimmed()
        {
            _dim.StateMachine.SendEvent(States.Dimmed);
        }

        #endregion

        #region Tooltip state area

        public void Tooltip_Hidden()
        {
            _tooltip.StateMachine.SendEvent(States.Hidden);
        }

        public void Tooltip_Show()
        {
            _tooltip.StateMachine.SendEvent(States.Show);
        }

        public void Tooltip_Hide()
        {
            _tooltip.StateMachine.SendEvent(States.Hide);
        }

        #endregion

        /// <summary>
        /// Each lookup searches under a node found on an earlier line, so the order must follow the
        /// tree: dim, tooltip, maskHolder, layoutHolder, itemHolderLayout, with holderPaging and
        /// swipeArea under tooltip. All fields are set before base.InitializeComponents runs.
        /// </summary>
        protected override void InitializeComponents()
        {
            _dim = _sceneObject.FindById<ControlNode>("dim");
            _tooltip = _dim.FindById<ControlNode>("tooltip");
            _maskHolder = _tooltip.FindById<MaskTextureNode>("maskHolder");
            _holderPaging = _tooltip.FindById<LinearLayoutGroupNode>("holderPaging");
            _swipeArea = _tooltip.FindById<WidgetNode>("swipeArea");
            _layoutHolder = _maskHolder.FindById<RenderStatesNode>("layoutHolder");
            _itemHolderLayout = _layoutHolder.FindById<LinearLayoutGroupNode>("itemHolderLayout");

            base.InitializeComponents();
        }

        /// <summary>
        /// Event ids for the dim and tooltip state machines; they must match the state names in
        /// bonusTooltip.object.
        /// </summary>
        public static class States
        {
            // dim
            public const string Default = "default";
            public const string On = "on";
            public const string Off = "off";
            public const string Dimmed = "dimmed";

            //tooltip
            public const string Hidden = "hidden";
            public const string Show = "show";
            public const string Hide = "hide";
        }
    }
}
