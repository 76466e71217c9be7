/*
 * Wraps the shell scene object, which shows one of five shell states, and a tooltip button whose
 * clicks are forwarded to the ShellClicked delegate. InitializeComponents finds both nodes
 * directly under the scene object. OnInitialize then subscribes to the button, so it depends on
 * the button already being resolved. The Shell_ and ToolTipButton_ methods send state-machine
 * events named in States.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;
using System;

namespace ZALVETIA.Common.UI.UserInterface.LevelRush
{
    [SceneResource("LevelRush/shell/shell.object", SceneAspect.Default)]
    public class LevelRushTotalProgressIndicatorUiControl : UiControl
    {
        /// <summary>
        /// Public delegate field that stays null until a listener is assigned. Assigning with =
        /// replaces any earlier listener, while += adds another one.
        /// </summary>
        public Action ShellClicked;

        protected ControlNode _shell;
        protected ButtonNode _toolTipButton;

        private void OnShellClicked()
        {
            // The null-conditional call means a click with no listener does nothing.
            ShellClicked?.Invoke();
        }

        public LevelRushTotalProgressIndicatorUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Button clicks reach outside code only through this handler.
            _toolTipButton.Clicked += OnShellClicked;
        }

        /// <summary>
        /// Each method selects one of five shell states; callers choose the method that matches the
        /// progress to show.
        /// </summary>
        public void Shell_One() => _shell.StateMachine.SendEvent(States.One);

        public void Shell_Two() => _shell.StateMachine.SendEvent(States.Two);

        public void Shell_Three() => _shell.StateMachine.SendEvent(States.Three);

        public void Shell_Four() => _shell.StateMachine.SendEvent(States.Four);

        public void Shell_Five() => _shell.StateMachine.SendEvent(States.Five);

        /// <summary>
        /// Up and Dis go to the button's own state machine, separate from the shell's.
        /// </summary>
        public void ToolTipButton_Up() => _toolTipButton.StateMachine.SendEvent(States.Up);

        public void ToolTipButton_Dis() => _toolTipButton.StateMachine.SendEvent(States.Dis);

        protected override void InitializeComponents()
        {
            _shell = _sceneObject.FindById<ControlNode>("shell");
            _toolTipButton = _sceneObject.FindById<ButtonNode>("toolTipButton");

            base.InitializeComponents();
        }

        public static class States
        {
            public const string One = "one";
            public const string Two = "two";
            public const string Three = "three";
            public const string Four = "four";
            public const string Five = "five";
            public const string Up = "up";
            public const string Dis = "dis";
        }
    }
}
