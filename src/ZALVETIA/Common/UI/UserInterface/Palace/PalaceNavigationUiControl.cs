/*
 * Wraps the up and down navigation arrows, which sit inside a shared "dim" control. The arrows are
 * enabled or disabled by sending "up" or "dis" to each button's state machine. The walkthrough
 * dims and undims the whole group by posting "on" or "off" to the parent, and that call can be
 * cancelled and awaited.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Palace.Walkthrough;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Palace
{
    [SceneResource("Palace/UiComponents/arrows.object")]
    public class PalaceNavigationUiControl : UiControl, IPalaceNavigationControl, IDimableWalkthroughComponent
    {
        /// <summary>
        /// "dis" is the disabled event for the arrows, unlike the "disable" event that the main
        /// scene's close button uses.
        /// </summary>
        public static class States
        {
            public const string Default = "default"; // "default" 
            public const string On = "on"; // "on" 
            public const string Off = "off"; // "off" 
            public const string Dimmed = "dimmed"; // "dimmed" 
            public const string Up = "up"; // "up" 
            public const string Dis = "dis"; // "dis" 
        }

        protected ControlNode _dim;
        protected ButtonNode _arrowUp;
        protected ButtonNode _arrowDown;

        public ButtonNode ArrowUp => _arrowUp;
        public ButtonNode ArrowDown => _arrowDown;

        public PalaceNavigationUiControl(AbstractNode rootNode) : base(rootNode) { }

        /// <summary>
        /// These four interface methods only forward to the matching event senders; they set no
        /// Disabled flag, so any blocking rests entirely on the button's state machine.
        /// </summary>
        public void EnableNavUpBtn() => ArrowUp_Up();

        public void DisableNavUpBtn() => ArrowUp_Dis();

        public void EnableNavDownBtn() => ArrowDown_Up();

        public void DisableNavDownBtn() => ArrowDown_Dis();

        /// <summary>
        /// Unlike the main scene, this control dims only its own parent node and does not touch a
        /// second one.
        /// </summary>
        public Task DimUiComponent(CancellationToken token) => _dim.PostStateMachineEventAsync(States.On, token);

        public Task UndimUiComponent(CancellationToken token) => _dim.PostStateMachineEventAsync(States.Off, token);

        public void HighlightComponent() { }

        public void UnhighlightComponent() { }

        public void Dim_Default()
        {
            _dim.StateMachine.SendEvent("default");
        }
        public void Dim_On()
        {
            _dim.StateMachine.SendEvent("on");
        }
        public void Dim_Off()
        {
            _dim.StateMachine.SendEvent("off");
        }
        public void Dim_Dimmed()
        {
            _dim.StateMachine.SendEvent("dimmed");
        }
        public void ArrowUp_Up()
        {
            _arrowUp.StateMachine.SendEvent("up");
        }
        public void ArrowUp_Dis()
        {
            _arrowUp.StateMachine.SendEvent("dis");
        }
        public void ArrowDown_Up()
        {
            _arrowDown.StateMachine.SendEvent("up");
        }
        public void ArrowDown_Dis()
        {
            _arrowDown.StateMachine.SendEvent("dis");
        }

        /// <summary>
        /// The arrows are looked up inside _dim, so _dim has to be resolved first.
        /// </summary>
        protected override void InitializeComponents()
        {
            _dim = _sceneObject.FindById<ControlNode>("dim");
            _arrowUp = _dim.FindById<ButtonNode>("arrowUp");
            _arrowDown = _dim.FindById<ButtonNode>("arrowDown");

            base.InitializeComponents();
        }
    }
}
