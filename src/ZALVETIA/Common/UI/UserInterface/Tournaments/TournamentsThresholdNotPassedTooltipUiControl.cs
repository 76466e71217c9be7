/*
 * Binds a tooltip node and its button, and shows or hides the tooltip by sending events to the
 * contentTooltip state machine.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Tournaments
{
    [SceneResource("Tournaments/TopPanelIcon/tooltipThresholdEnded.object")]
    public class TournamentsThresholdNotPassedTooltipUiControl : UiControl
    {
        protected ControlNode _contentTooltip;
        protected ButtonNode _tooltipEndedBtn;
        public TournamentsThresholdNotPassedTooltipUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }


        public void Show()
        {
            ContentTooltip_Show();
        }

        /// <summary>
        /// Hiding sends default rather than hide. States defines no hide event, so returning to
        /// default is how this control hides.
        /// </summary>
        public void Hide()
        {
            ContentTooltip_Default();
        }

        public void ContentTooltip_Default()
        {
            _contentTooltip.StateMachine.SendEvent("default");
        }

        public void ContentTooltip_Show()
        {
            _contentTooltip.StateMachine.SendEvent("show");
        }

        public void TooltipEndedBtn_Up()
        {
            _tooltipEndedBtn.StateMachine.SendEvent("up");
        }
        protected override void InitializeComponents()
        {
            _contentTooltip = _sceneObject.FindById<ControlNode>("contentTooltip");
            // tooltipEndedBtn is looked up under contentTooltip, which must already be assigned.
            // No click handler is attached to the button in this class.
            _tooltipEndedBtn = _contentTooltip.FindById<ButtonNode>("tooltipEndedBtn");
            base.InitializeComponents();
        }
        public static class States
        {
            public const string Default = "default";
            public const string Show = "show";
            public const string Up = "up";
        }
    }
}
