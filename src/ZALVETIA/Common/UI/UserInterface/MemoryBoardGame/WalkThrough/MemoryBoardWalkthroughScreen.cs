/*
 * Drives a step-by-step walkthrough popup by switching the state machine of its "steps" node.
 * InitializeComponents finds the steps node, its step2 and step3 containers and four buttons
 * inside them. OnInitialize then maps step numbers 1 to 6 to state changers, wires the buttons and
 * resets to the default state. Callers advance with SetCurrentStep and listen for StepComplete.
 */
using System;
using System.Collections.Generic;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using static Monosyne.Fsm.BaseStateExtension;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame.WalkThrough
{
    [DynamicSceneResource("{GrowingFortunes}/Walkthrough/scene.object", SceneAspect.Portrait)]
    public class MemoryBoardWalkthroughScreen : PopupV3Layout<Unit>
    {
        protected ControlNode _steps;
        protected ContainerNode _step2;
        protected ContainerNode _step3;
        protected ButtonNode _btn_1;
        protected ButtonNode _btn_4;
        protected ButtonNode _btn_5;
        protected ButtonNode _btn_2;

        /// <summary>
        /// Raised on a click of any of the four wired buttons, and by SetCurrentStep for a step
        /// outside 1 to 6. It carries no information about which one caused it.
        /// </summary>
        public event Action StepComplete;

        private readonly IDictionary<int, Action> _stepActionsMap = new Dictionary<int, Action>();
        
        public MemoryBoardWalkthroughScreen(ContainerNode node)
            : base(node)
        { }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Clearing first keeps a second initialization from throwing, because Dictionary.Add
            // rejects a key that is already present.
            _stepActionsMap.Clear();
            _stepActionsMap.Add(1, Steps_Step1);
            _stepActionsMap.Add(2, Steps_Step2);
            _stepActionsMap.Add(3, Steps_Step3);
            _stepActionsMap.Add(4, Steps_Step4);
            _stepActionsMap.Add(5, Steps_Step5);
            _stepActionsMap.Add(6, Steps_Step6);
            // InitializeComponents must already have set these buttons, or subscribing throws
            // NullReferenceException.
            _btn_1.Clicked += () => ButtonClicked(_btn_1);
            _btn_2.Clicked += () => ButtonClicked(_btn_2);
            _btn_4.Clicked += () => ButtonClicked(_btn_4);
            _btn_5.Clicked += () => ButtonClicked(_btn_5);
            SetEmptyState();
        }

        public void SetCurrentStep(int step)
        {
            // Step 3 sends "step3" to the steps node, while 0, 7 or a negative number has no
            // entry, so the walkthrough is reported complete at once.
            if (_stepActionsMap.TryGetValue(step, out var stepAction))
            {
                stepAction();
            }
            else
            {
                StepComplete?.Invoke();
            }
        }

        private void ButtonClicked(ButtonNode button)
        {
            StepComplete?.Invoke();
            // Listeners are notified before the button is marked disabled, and nothing in this
            // class re-enables it.
            button.Disabled = true;
        }
        
        public void SetEmptyState()
        {
            Steps_Default();
        }

        public void Steps_Default() { SendEvent(_steps.StateMachine, States.Default); }
        public void Steps_Step1() { SendEvent(_steps.StateMachine, States.Step1); }
        public void Steps_Step2() { SendEvent(_steps.StateMachine, States.Step2); }
        public void Steps_Step3() { SendEvent(_steps.StateMachine, States.Step3); }
        public void Steps_Step4() { SendEvent(_steps.StateMachine, States.Step4); }
        public void Steps_Step5() { SendEvent(_steps.StateMachine, States.Step5); }
        public void Steps_Step6() { SendEvent(_steps.StateMachine, States.Step6); }
        public void Btn1_Up() { SendEvent(_btn_1.StateMachine, States.Up); }
        public void Btn4_Up() { SendEvent(_btn_4.StateMachine, States.Up); }
        public void Btn5_Up() { SendEvent(_btn_5.StateMachine, States.Up); }
        public void Btn2_Up() { SendEvent(_btn_2.StateMachine, States.Up); }

        protected override void InitializeComponents()
        {
            // Parents are resolved before their children, and ids are matched as written: btn_1,
            // Btn_4 and Btn_5 are searched only inside step2, and Btn_2 only inside step3.
            _steps = _sceneObject.FindById<ControlNode>("steps");
            _step2 = _steps.FindById<ContainerNode>("step2");
            _step3 = _steps.FindById<ContainerNode>("step3");
            _btn_1 = _step2.FindById<ButtonNode>("btn_1");
            _btn_4 = _step2.FindById<ButtonNode>("Btn_4");
            _btn_5 = _step2.FindById<ButtonNode>("Btn_5");
            _btn_2 = _step3.FindById<ButtonNode>("Btn_2");
            base.InitializeComponents();
        }

        public static class States
        {
            /// <summary>
            /// These are state names sent to node state machines, so they must match the states
            /// defined in the scene.
            /// </summary>
            public const string Default = "default";
            public const string Step1 = "step1";
            public const string Step2 = "step2";
            public const string Step3 = "step3";
            public const string Step4 = "step4";
            public const string Step5 = "step5";
            public const string Step6 = "step6";
            public const string Up = "up";
        }
    }
}
