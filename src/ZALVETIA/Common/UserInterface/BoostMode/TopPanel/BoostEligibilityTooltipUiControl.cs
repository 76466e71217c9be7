/*
 * Controls an eligibility tooltip by showing or hiding the tooltip node through its state machine.
 * Clicks on its closeTouch button are re-raised as ToolTipClicked. The button is found under the
 * tooltip node in InitializeComponents, and OnInitialize then subscribes to it after
 * base.OnInitialize. A click does not hide the tooltip by itself; the ToolTipClicked handler has
 * to call Tooltip_Hide if that is wanted.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.BoostMode.TopPanel
{
    [SceneResource("BoostMode/BoostEligibilityTooltip/EligibilityTooltip.object", SceneAspect.HDPI)]
    public class BoostEligibilityTooltipUiControl : UiControl
    {
        public Action ToolTipClicked;
        public static class States
        {
            public const string Hide = "hide";
            public const string Show = "show";
            public const string Up = "up";
        }
        
        protected ControlNode _tooltip;
        protected ButtonNode _closeTouch;
        
        public BoostEligibilityTooltipUiControl(AbstractNode root)
            : base(root) { }
        
        protected override void OnInitialize()
        {
            base.OnInitialize();
            // ToolTipClicked is read only when the click fires, so a handler set later still gets
            // it, and with none set the click is ignored.
            _closeTouch.Clicked += () => { ToolTipClicked?.Invoke(); };
        }

        public void Tooltip_Hide()
        {
            _tooltip.StateMachine.SendEvent("hide");
        }
        
        public void Tooltip_Show()
        {
            _tooltip.StateMachine.SendEvent("show");
        }
        
        /// <summary>
        /// This goes to the button's own state machine, which is separate from the tooltip's
        /// show/hide machine.
        /// </summary>
        public void CloseTouch_Up()
        {
            _closeTouch.StateMachine.SendEvent("up");
        }
        
        protected override void InitializeComponents()
        {
            _tooltip = _sceneObject.FindById<ControlNode>("tooltip");
            _closeTouch = _tooltip.FindById<ButtonNode>("closeTouch");
            
            base.InitializeComponents();
        }
    }
}
