using ZALVETIA.Common.Model.Promotions;
using ZALVETIA.Common.Model.Tooltip;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;

namespace ZALVETIA.Common.UserInterface.TopPanel
{
    /// <summary>
    /// A top-panel promotion button. Update switches its states container to the promotion's state; a click
    /// sends the event that asks for the promotion's tooltip, built by GetPromotionTooltipEvent.
    /// </summary>
    abstract class PromotionButtonView
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly ControlNode _states;

        protected PromotionButtonView(ButtonNode button, IEventAggregator eventAggregator,
            PromotionTooltipType tooltipType, string statesContainer)
        {
            _eventAggregator = eventAggregator;
            TooltipType = tooltipType;
            _states = statesContainer == null ? null : button.BfSearch<ControlNode>(statesContainer);
            button.Clicked += OnClicked;
        }

        public PromotionTooltipType TooltipType { get; }

        public string CurrentState { get; private set; }

        public void Update(string state)
        {
            CurrentState = state;
            _states?.StateMachine.SendEvent(state);
        }

        protected virtual PromotionTooltipEvent GetPromotionTooltipEvent()
        {
            return new PromotionTooltipEvent(TooltipType, CurrentState);
        }

        private void OnClicked()
        {
            _eventAggregator.SendMessage(GetPromotionTooltipEvent());
        }
    }
}
