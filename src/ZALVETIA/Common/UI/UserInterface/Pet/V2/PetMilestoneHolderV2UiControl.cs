/*
 * Drives one milestone marker on a progress bar: its animation states, an optional countdown timer
 * and a click event. State changes go through the milestone and timer state machines found in
 * InitializeComponents; most are fire-and-forget, while the async methods return tasks tied to the
 * milestone machine. The forced-hide flag is shared by ShowTimer and HideTimerForce, so a forced
 * hide outlasts later show requests. Container and ScaleNode hand the whole control and its reward
 * holder to callers that place and scale it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons.ProgressPanel;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Pet.V2
{
    /// <summary>
    /// Overrides all states and mask dimensions in a dynamic resource named Pet/ProgressBar/milestoneHolderLowerV2.object
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.SpecialRules", "SA1649:File name must match first type name", Justification = "Generated")]
    [DynamicSceneResource(@"Pet/ProgressBar/milestoneHolder{Lower}V2.object", SceneAspect.All)]
    [NotUniquePerMoment(20)]
    public class PetMilestoneHolderV2UiControl : Slots.Common.Screen.UiControl, IMilestoneCheckpointScaleContainer
    {
        /// <summary>
        /// While true, ShowTimer does nothing; only HideTimerForce sets or clears it.
        /// </summary>
        private bool _hiddenTimerForce;

        public PetMilestoneHolderV2UiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected ControlNode _milestoneStates;

        protected ControlNode _timerStates;

        protected ButtonNode _milestoneBtn;

        protected ColorCorrectionNode _rewardHolderSKU;

        protected BitmapTextNode _timerText;

        /// <summary>
        /// Gets the container that this button will append in a caller site.
        /// </summary>
        public ContainerNode Container
        {
            get
            {
                // Returns the control itself, so the caller appends the whole milestone node
                // rather than an inner child.
                return this;
            }
        }

        /// <summary>
        /// The reward holder inside the milestone states node, exposed as the node a caller scales
        /// instead of the whole control.
        /// </summary>
        public ContainerNode ScaleNode => _rewardHolderSKU;

        public event Action OnClicked;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Each button click raises OnClicked once; with no subscribers nothing happens.
            _milestoneBtn.Clicked += () =>
                {
                    OnClicked?.Invoke();
                };
        }

        public void UpdateTimer(TimeSpan timeSpan)
        {
            // Formatting is left to the ToTimeString extension; this method only writes its result
            // into the text renderer.
            _timerText.TextRenderer.Text = timeSpan.ToTimeString();
        }

        public Task SetJumpingStateAsync(CancellationToken cancellationToken)
        {
            // The returned task comes from PostStateMachineEventAsync on the milestone machine,
            // and the token is passed straight through to it.
            return _milestoneStates.PostStateMachineEventAsync("jumpingToIdle", cancellationToken);
        }

        public Task SetJumpingWheelStateAsync(CancellationToken cancellationToken)
        {
            return _milestoneStates.PostStateMachineEventAsync("jumpingToWheel", cancellationToken);
        }

        public Task SetAppearanceStateAsync()
        {
            // The task completes when the milestone machine raises openNext after the appearance
            // event, not when the event is sent.
            var tcs = new TaskCompletionSource();

            // Clearing removes every filter on the milestone node, including one left by an
            // earlier call, so a task returned earlier and still pending is no longer completed
            // through it.
            _milestoneStates.EventFilters.Clear();
            // TrySetResult ignores a second openNext, so repeated events after the first do not
            // throw.
            _milestoneStates.EventFilters.Add(new EventFilterByEventName("openNext", () => { tcs.TrySetResult(); }));

            MilestoneStates_Appearance();

            return tcs.Task;
        }

        public Task SetSweetPassUnlockedStateAsync()
        {
            var tcs = new TaskCompletionSource();

            _milestoneStates.EventFilters.Clear();
            // Uses the same single-waiter pattern as the appearance method: this filter replaces
            // any earlier one and completes the task on the next openNext.
            _milestoneStates.EventFilters.Add(new EventFilterByEventName("openNext", () => { tcs.TrySetResult(); }));

            MilestoneStates_IdleSweetPass();

            return tcs.Task;
        }

        public void SetJumpingGlowState()
        {
            MilestoneStates_JumpingGlow();
        }

        public void SetIdleState(bool afterAppearance)
        {
            MilestoneStates_Idle();
            // With afterAppearance true, two events are sent in order, idle then bgGlow; with
            // false, only idle is sent.
            if (afterAppearance)
            {
                MilestoneStates_BgGlow();
            }
        }

        public void SetCollectedState()
        {
            MilestoneStates_Collected();
        }

        public void ShowTimer()
        {
            // A forced hide wins over this call; the timer stays off until HideTimerForce(false)
            // clears the flag and ShowTimer is called again.
            if (_hiddenTimerForce)
            {
                return;
            }

            TimerStates_On();
        }

        public void HideTimer()
        {
            TimerStates_Off();
        }

        public void HideTimerForce(bool value)
        {
            // Passing false only clears the flag and does not turn the timer on; a later ShowTimer
            // is needed to show it.
            if (value == true)
            {
                TimerStates_Off();
            }

            _hiddenTimerForce = value;
        }

        public void MilestoneStates_Default()
        {
            _milestoneStates.StateMachine.SendEvent("default");
        }

        public void MilestoneStates_Idle()
        {
            _milestoneStates.StateMachine.SendEvent("idle");
        }

        public void MilestoneStates_IdleLock()
        {
            _milestoneStates.StateMachine.SendEvent("idleLock");
        }

        public void MilestoneStates_IdleSweetPass()
        {
            _milestoneStates.StateMachine.SendEvent("idleSweetPass");
        }

        public void MilestoneStates_Appearance()
        {
            _milestoneStates.StateMachine.SendEvent("appearance");
        }

        public void MilestoneStates_Collected()
        {
            _milestoneStates.StateMachine.SendEvent("collected");
        }

        public void MilestoneStates_CollectedSweetPass()
        {
            _milestoneStates.StateMachine.SendEvent("collectedSweetPass");
        }

        public void MilestoneStates_BgGlow()
        {
            _milestoneStates.StateMachine.SendEvent("bgGlow");
        }

        public void MilestoneStates_JumpingToIdle()
        {
            _milestoneStates.StateMachine.SendEvent("jumpingToIdle");
        }

        public void MilestoneStates_JumpingGlow()
        {
            _milestoneStates.StateMachine.SendEvent("jumping_glow");
        }

        public void MilestoneStates_JumpingToWheel()
        {
            _milestoneStates.StateMachine.SendEvent("jumpingToWheel");
        }

        public void TimerStates_Off()
        {
            _timerStates.StateMachine.SendEvent("off");
        }

        public void TimerStates_On()
        {
            _timerStates.StateMachine.SendEvent("on");
        }

        public void MilestoneBtn_Up()
        {
            _milestoneBtn.StateMachine.SendEvent("up");
        }
        protected override void InitializeComponents()
        {
            _milestoneStates = _sceneObject.FindById<ControlNode>("milestoneStates");
            _timerStates = _sceneObject.FindById<ControlNode>("timerStates");
            _milestoneBtn = _sceneObject.FindById<ButtonNode>("milestoneBtn");
            // The reward holder and the timer text are looked up inside their parent state nodes,
            // so those parents must be found first.
            _rewardHolderSKU = _milestoneStates.FindById<ColorCorrectionNode>("rewardHolderSKU");
            _timerText = _timerStates.FindById<BitmapTextNode>("timerText");

            base.InitializeComponents();
        }

        /// <summary>
        /// Contains names of the states of ControlNode MilestoneStates.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string Idle = "idle";
            public const string IdleLock = "idleLock";
            public const string IdleSweetPass = "idleSweetPass";
            public const string Appearance = "appearance";
            public const string Collected = "collected";
            public const string CollectedSweetPass = "collectedSweetPass";
            public const string BgGlow = "bgGlow";
            public const string JumpingToIdle = "jumpingToIdle";
            public const string JumpingGlow = "jumping_glow";
            public const string JumpingToWheel = "jumpingToWheel";
            public const string Off = "off";
            public const string On = "on";
            public const string Up = "up";
        }
    }
}
