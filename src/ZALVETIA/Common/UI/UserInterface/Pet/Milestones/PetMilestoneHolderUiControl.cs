/*
 * Drives one milestone marker on a progress bar through two state machines, one for the
 * milestone's look and one for its countdown timer. It also reports clicks together with the
 * milestone data it holds. The async setters post state events and return a task that callers can
 * await with cancellation, while the plain setters send events straight away. A force-hide flag
 * lets a caller keep the timer hidden whatever ShowTimer calls arrive.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.Pet;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Milestones
{
    [SceneResource("Pet/ProgressBar/milestoneHolder.object")]
    [NotUniquePerMoment(8)]
    public class PetMilestoneHolderUiControl : UiControl
    {
        /// <summary>
        /// The argument is Milestone as it stands at click time, which may be null if it was never
        /// assigned.
        /// </summary>
        public event Action<ClubLevelMilestone> OnClicked;
        public ClubLevelMilestone Milestone { get; set; }

        /// <summary>
        /// While true, ShowTimer is a no-op, so only HideTimerForce(false) lets the timer be shown
        /// again.
        /// </summary>
        private bool _hiddenTimerForce;
        protected ControlNode _milestoneStates;
        protected ControlNode _timerStates;
        protected ButtonNode _milestoneBtn;
        protected ContainerNode _rewardHolderGlow;
        protected BitmapTextNode _timerText;
        protected RenderStatesNode _rewardHolder;
        
        public PetMilestoneHolderUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _milestoneBtn.Clicked += () => { OnClicked?.Invoke(Milestone); };
        }
        
        public void AddMilestoneIcon(UiControl icon)
        {
            _rewardHolder.AddChild(icon);
        }

        public void UpdateTimer(TimeSpan timeSpan)
        {
            _timerText.TextRenderer.Text = timeSpan.ToTimeString();
        }

        /// <summary>
        /// selected picks the target: true posts "jumpingToNext" and false posts "jumpingToIdle".
        /// Both go to the milestone state machine.
        /// </summary>
        public Task SetJumpingStateAsync(CancellationToken cancellationToken, bool selected = false)
        {
            if (selected)
            {
                return _milestoneStates.PostStateMachineEventAsync(States.JumpingToNext, cancellationToken);
            }

            return _milestoneStates.PostStateMachineEventAsync(States.JumpingToIdle, cancellationToken);
        }
        
        public Task SetGlowStateAsync(CancellationToken cancellationToken)
        {
            return _milestoneStates.PostStateMachineEventAsync(States.Glow, cancellationToken);
        }

        /// <summary>
        /// Unlike the async setters, the wrapper methods below send events synchronously and return
        /// nothing to await.
        /// </summary>
        public void SetJumpingGlowState()
        {
            MilestoneStates_JumpingGlow();
        }

        public void SetIdleState()
        {
            MilestoneStates_Idle();
        }

        public void SetCollectedState()
        {
            MilestoneStates_Collected();
        }

        /// <summary>
        /// A selected marker goes to "next" and an unselected one goes to "idle". There is no
        /// separate "unselected" state.
        /// </summary>
        public void SetSelectedState(bool selected)
        {
            if (selected)
            {
                MilestoneStates_Next();
                return;
            }

            MilestoneStates_Idle();
        }

        /// <summary>
        /// Respects the force-hide flag set through HideTimerForce.
        /// </summary>
        public void ShowTimer()
        {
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

        /// <summary>
        /// true turns the timer off at once and blocks later ShowTimer calls. false only lifts the
        /// block and does not turn the timer back on, so a later ShowTimer is needed.
        /// </summary>
        public void HideTimerForce(bool value)
        {
            if (value)
            {
                TimerStates_Off();
            }

            _hiddenTimerForce = value;
        }
        
        public void MilestoneStates_Idle()
        {
            _milestoneStates.StateMachine.SendEvent(States.Idle);
        }
        
        public void MilestoneStates_Collected()
        {
            _milestoneStates.StateMachine.SendEvent(States.Collected);
        }
        
        public void MilestoneStates_Appear()
        {
            _milestoneStates.StateMachine.SendEvent(States.Appear);
        }
        
        public void MilestoneStates_JumpingToNext()
        {
            _milestoneStates.StateMachine.SendEvent(States.JumpingToNext);
        }
        
        public void MilestoneStates_Next()
        {
            _milestoneStates.StateMachine.SendEvent(States.Next);
        }
        
        public void MilestoneStates_Glow()
        {
            _milestoneStates.StateMachine.SendEvent(States.Glow);
        }
        
        public void MilestoneStates_JumpingToIdle()
        {
            _milestoneStates.StateMachine.SendEvent(States.JumpingToIdle);
        }
        
        public void MilestoneStates_JumpingGlow()
        {
            _milestoneStates.StateMachine.SendEvent(States.JumpingGlow);
        }
        
        public void TimerStates_Off()
        {
            _timerStates.StateMachine.SendEvent(States.Off);
        }
        
        public void TimerStates_On()
        {
            _timerStates.StateMachine.SendEvent(States.On);
        }
        
        public void MilestoneBtn_Up()
        {
            _milestoneBtn.StateMachine.SendEvent(States.Up);
        }
        
        /// <summary>
        /// The lookups are chained: rewardHolderGlow sits under milestoneStates, rewardHolder sits
        /// under rewardHolderGlow, and timerText sits under timerStates, so this order has to be
        /// kept.
        /// </summary>
        protected override void InitializeComponents()
        {
            _milestoneStates = _sceneObject.FindById<ControlNode>("milestoneStates");
            _timerStates = _sceneObject.FindById<ControlNode>("timerStates");
            _milestoneBtn = _sceneObject.FindById<ButtonNode>("milestoneBtn");
            _rewardHolderGlow = _milestoneStates.FindById<ContainerNode>("rewardHolderGlow");
            _timerText = _timerStates.FindById<BitmapTextNode>("timerText");
            _rewardHolder = _rewardHolderGlow.FindById<RenderStatesNode>("rewardHolder");
            
            base.InitializeComponents();
        }

        public static class States
        {
            public const string Idle = "idle";
            public const string Collected = "collected";
            public const string Appear = "appear";
            public const string JumpingToNext = "jumpingToNext";
            public const string Next = "next";
            public const string Glow = "glow";
            public const string JumpingToIdle = "jumpingToIdle";
            /// <summary>
            /// The value uses an underscore, unlike the other event names, and has to match the
            /// scene's event name exactly.
            /// </summary>
            public const string JumpingGlow = "jumping_glow";
            public const string Off = "off";
            public const string On = "on";
            public const string Up = "up";
        }
    }
}
