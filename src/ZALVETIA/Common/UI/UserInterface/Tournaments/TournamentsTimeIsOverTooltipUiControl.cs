/*
 * Binds a tooltip node and its button from its own scene resource and toggles the tooltip through
 * the contentTooltip state machine.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Tournaments
{
    [SceneResource("Tournaments/TopPanelIcon/tooltipTournamentEnded.object")]
    public class TournamentsTimeIsOverTooltipUiControl : UiControl
    {
        protected ControlNode _contentTooltip;
        protected ButtonNode _tooltipEndedBtn;
        public TournamentsTimeIsOverTooltipUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }


        public void Show()
        {
            ContentTooltip_Show();
        }

        /// <summary>
        /// Hides by sending default, as States has no hide event.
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
            // The button lookup uses _contentTooltip, so this line must come after its assignment.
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
