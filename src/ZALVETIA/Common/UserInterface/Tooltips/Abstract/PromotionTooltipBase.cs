/*
 * Base for promotion tooltips that ties a type tag, an event aggregator and a control node to the
 * shared tooltip controller. Show only marks the tooltip shown and adds the touch hook; because
 * clicks are set to DoNotClose, that hook gets no touch handler. Hide sends a TooltipDisabledEvent
 * without awaiting it, but HideAsync does not call OnHide, so it sends none.
 */
using ZALVETIA.Common.Model.Tooltip;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Events.TooltipEvents;

namespace ZALVETIA.Common.UserInterface.Tooltips.Abstract
{
    public abstract class PromotionTooltipBase : TooltipControllerBase, IPromotionTooltip
    {
        private readonly PromotionTooltipType _type;
        private readonly ControlNode _controlNode;
        protected IEventAggregator EventAggregator { get; }

        protected override CloseTooltipType CloseOnTooltipClickType => CloseTooltipType.DoNotClose;

        public PromotionTooltipType TooltipType => _type;

        protected ControlNode ControlNode => _controlNode;

        protected PromotionTooltipBase(PromotionTooltipType type, IEventAggregator eventAggregator,
            ControlNode controlNode, ContainerNode parentScene)
        {
            ParentScene = parentScene;
            _controlNode = controlNode;
            _type = type;
            EventAggregator = eventAggregator;
        }

        public virtual void Show()
        {
            AddHook();
        }

        public virtual void Initialize()
        {
        }

        protected override void OnHide()
        {
            base.OnHide();
            EventAggregator.SendMessageAsync(new TooltipDisabledEvent());
        }

        public virtual void Update<TMessageType>(TMessageType message)
        {
        }
    }
}
