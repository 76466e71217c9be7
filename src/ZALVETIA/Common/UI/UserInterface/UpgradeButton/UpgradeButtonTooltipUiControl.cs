 /*
  * Benefits tooltip whose visibility runs through one state machine with empty, intro, static and
  * outro events. The two overrides turn show and hide requests from
  * UpgradeButtonTooltipUiControlBase into intro or outro events, guarded by whether the machine is
  * in static. Callers place content into ContentHolder, a container found inside the tooltip node.
  */
 using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Fsm;
 using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
 using Slots.Common;
using Slots.Common.Scene.Resources;
 using ZALVETIA.Common.UI.UserInterface.UpgradeButton.Odyssey;

namespace ZALVETIA.Common.UI.UserInterface.UpgradeButton
{
    [SceneResource("UpgradeButton/Tooltip/benefitsTooltip.object")]
    public class UpgradeButtonTooltipUiControl : UpgradeButtonTooltipUiControlBase
    {
        protected ControlNode _tooltipStates;
        protected RenderStatesNode _tooltip;
        protected ContainerNode _resourceContainer;

        /// <summary>
        /// Only the static state counts as opened; while intro or outro plays this is false.
        /// </summary>
        public bool IsOpened => _tooltipStates.IsInState(States.Static);

        public ContainerNode ContentHolder => _resourceContainer;

        public UpgradeButtonTooltipUiControl(ContainerNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
        }

        protected override void SetTooltipShownState()
        {
            // Sends intro from any state other than static, including during an outro.
            if (!_tooltipStates.IsInState(States.Static))
            {
                TooltipStates_Intro();
            }
        }

        protected override void SetTooltipHideStateAnim()
        {
            // Skipped unless static, so a hide request while the intro is still playing has no
            // effect.
            if (_tooltipStates.IsInState(States.Static))
            {
                TooltipStates_Outro();
            }
        }

        public void TooltipStates_Empty()
        {
            _tooltipStates.StateMachine.SendEvent(States.Empty);
        }

        public void TooltipStates_Intro()
        {
            _tooltipStates.StateMachine.SendEvent(States.Intro);
        }

        public void TooltipStates_Static()
        {
            _tooltipStates.StateMachine.SendEvent(States.Static);
        }

        public void TooltipStates_Outro()
        {
            _tooltipStates.StateMachine.SendEvent(States.Outro);
        }

        public static class States
        {
            public const string Empty = "empty";
            public const string Intro = "intro";
            public const string Static = "static";
            public const string Outro = "outro";
        }

        /// <summary>
        /// Each lookup searches inside the node found just before it, so the order matters.
        /// </summary>
        protected override void InitializeComponents()
        {
            _tooltipStates = _sceneObject.FindById<ControlNode>("tooltipStates");
            _tooltip = _tooltipStates.FindById<RenderStatesNode>("tooltip");
            _resourceContainer = _tooltip.FindById<ContainerNode>("resourceContainer");

            base.InitializeComponents();
        }
    }
}
