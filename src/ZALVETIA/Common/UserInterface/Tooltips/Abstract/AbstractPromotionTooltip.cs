using ZALVETIA.Common.Model.Promotions;
using ZALVETIA.Common.Model.Tooltip;
using Monosyne.Scene.V3;
using Slots.Common;

namespace ZALVETIA.Common.UserInterface.Tooltips.Abstract
{
    /// <summary>
    /// A promotion tooltip drawn by a control node of the scene: showing makes the node visible, hiding hides it.
    /// When the tooltip has a states container (a child control node by that name), each promotion event it is
    /// updated with switches the container to the state the promotion button is in.
    /// </summary>
    public abstract class AbstractPromotionTooltip : PromotionTooltipBase
    {
        private readonly string _statesContainer;
        private ControlNode _states;

        protected AbstractPromotionTooltip(PromotionTooltipType type, IEventAggregator eventAggregator,
            ControlNode controlNode, ContainerNode parentScene, string statesContainer)
            : base(type, eventAggregator, controlNode, parentScene)
        {
            _statesContainer = statesContainer;
        }

        public override void Initialize()
        {
            base.Initialize();
            if (_statesContainer != null)
            {
                _states = ControlNode.BfSearch<ControlNode>(_statesContainer);
            }
            ControlNode.Visible = false;
        }

        public override void Show()
        {
            ControlNode.Visible = true;
            base.Show();
        }

        protected override void OnHide()
        {
            ControlNode.Visible = false;
            base.OnHide();
        }

        public override void Update<TMessageType>(TMessageType message)
        {
            if (message is PromotionTooltipEvent promotionEvent && _states != null && promotionEvent.State != null)
            {
                _states.StateMachine.SendEvent(promotionEvent.State);
            }
        }
    }
}
