/*
 * Wraps the wash-me indicator scene: a background node switched between active, free-wash, locked,
 * inactive and off states, a button switched between up and disabled states, and a holder exposed
 * for tooltips. The button's click is re-raised as this control's Clicked event, so listeners
 * subscribe here instead of to the inner button. Node lookups happen in InitializeComponents and
 * the click forwarding is attached in OnInitialize; the state methods and TooltipHolder rely on
 * those nodes having been found.
 */
using System;

using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.PetCommon.WashMe
{
    [SceneResource("PetCommon/WashMeIndicator/washMe.object")]
    public class PetWashMeIndicatorUiControl : UiControl
    {
        /// <summary>
        /// Event names sent to the scene state machines; the first five go to the background node,
        /// while Up and Dis go to the button.
        /// </summary>
        public static class States
        {
            public const string Active       = "active";
            public const string FreeWashLock = "freeWashLock";
            public const string FreeWash     = "freeWash";
            public const string Inactive     = "inactive";
            public const string Off          = "off";

            public const string Up  = "up";
            public const string Dis = "dis";
        }

        protected ControlNode _washMeBackground;
        protected ControlNode _washMeTooltipHolder;
        protected ButtonNode  _washMeButton;

        /// <summary>
        /// Exposed as a ContainerNode so callers can attach tooltip content without reaching the
        /// rest of the control.
        /// </summary>
        public ContainerNode TooltipHolder => _washMeTooltipHolder;

        public event Action Clicked;
        
        public PetWashMeIndicatorUiControl(AbstractNode rootNode) : base(rootNode) {  }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The lambda reads Clicked at click time, so handlers added or removed later are still
            // honoured, and a click with no subscribers does nothing.
            _washMeButton.Clicked += () => { Clicked?.Invoke(); };
        }

        public void WashMeBackground_Active()
        {
            _washMeBackground.StateMachine.SendEvent(States.Active);
        }

        public void WashMeBackground_FreeWashLock()
        {
            _washMeBackground.StateMachine.SendEvent(States.FreeWashLock);
        }

        public void WashMeBackground_FreeWash()
        {
            _washMeBackground.StateMachine.SendEvent(States.FreeWash);
        }

        public void WashMeBackground_Inactive()
        {
            _washMeBackground.StateMachine.SendEvent(States.Inactive);
        }
        
        public void WashMeBackground_Off()
        {
            _washMeBackground.StateMachine.SendEvent(States.Off);
        }
        
        public void WashMeButton_Up()
        {
            _washMeButton.StateMachine.SendEvent(States.Up);
        }
        
        public void WashMeButton_Dis()
        {
            _washMeButton.StateMachine.SendEvent(States.Dis);
        }

        /// <summary>
        /// The ids must match nodes in the washMe.object scene; the fields are assigned before the
        /// base call.
        /// </summary>
        protected override void InitializeComponents()
        {
            _washMeBackground      = _sceneObject.FindById<ControlNode>("washMeBackground");
            _washMeTooltipHolder   = _sceneObject.FindById<ControlNode>("washMeTooltipHolder");
            _washMeButton          = _sceneObject.FindById<ButtonNode>("washMeButton");
            
            base.InitializeComponents();
        }
    }
}
