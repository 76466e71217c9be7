/*
 * Wraps a single button node and re-raises its Clicked event as this control's own Clicked action.
 * It can also send the up event to the button's state machine. The subscription in OnInitialize
 * depends on InitializeComponents having found the button first.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.BoostMode.TimeTravelBonus
{
    [SceneResource("BoostMode/TtbNotBoostedButton/boostMeButton.object", SceneAspect.HDPI)]
    public class BoostTtbNonBoostedUiControl : UiControl
    {
        public Action Clicked;
        
        public static class States
        {
            public const string Up = "up";
        }
        
        protected ButtonNode _notBoostedButton;
        
        public BoostTtbNonBoostedUiControl(AbstractNode root)
            : base(root) { }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Clicked is read only when the click fires, so a handler set after initialization
            // still runs, and with no handler the click does nothing.
            _notBoostedButton.Clicked += () => { Clicked?.Invoke(); };
        }

        public void NotBoostedButton_Up()
        {
            _notBoostedButton.StateMachine.SendEvent("up");
        }
        
        protected override void InitializeComponents()
        {
            _notBoostedButton = _sceneObject.FindById<ButtonNode>("notBoostedButton");
            
            base.InitializeComponents();
        }
    }
}
