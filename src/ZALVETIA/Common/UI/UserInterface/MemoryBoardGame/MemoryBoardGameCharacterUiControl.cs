/*
 * Drives the fox character's animations by sending named events to the state machines of three
 * scene nodes: the root fox node and its two children, fox_loop and fox_out. InitializeComponents
 * looks up all three nodes, so every other member depends on it having run first. ShowAsync and
 * HideAsync post their event and hand back a task the caller can await. The other methods call
 * SendEvent and return nothing. No state is kept apart from the three node references.
 */
using Monosyne.Ext;
using System.Threading.Tasks;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
    /// <summary>
    /// Binds this control to the fox scene object named in the attribute's resource path.
    /// </summary>
    [DynamicSceneResource("{GrowingFortunes}/MemoryBoardGameBoard/fox.object")]
    public class MemoryBoardGameCharacterUiControl : UiControl
    {
        /// <summary>
        /// Event names the methods below send. Each method passes the same text as a literal rather
        /// than using these constants, so renaming a state means editing the constant and every
        /// literal that matches it.
        /// </summary>
        public static class States
        {
            public const string Hide = "hide";
            public const string ActionIn = "action_in";
            public const string ActionLoopRepeat = "action_loop_repeat";
            public const string ActionOut = "action_out";
            public const string Default = "default";
            public const string ActionLoop = "action_loop";
            public const string CoinsToss = "coins_toss";
            public const string Idle = "idle";
            public const string Run = "run";
            public const string ActionInRepeat = "action_in_repeat";
            public const string ActionOutRepeat = "action_out_repeat";
            public const string CoinsTossRepeat = "coins_toss_repeat";
            public const string IdleRepeat = "idle_repeat";
            public const string RunRepeat = "run_repeat";
        }

        /// <summary>
        /// Root fox node, found by id in InitializeComponents; it stays null until then.
        /// </summary>
        protected ControlNode _fox;

        /// <summary>
        /// Child of _fox; the FoxLoop_* methods send their events to its state machine.
        /// </summary>
        protected ControlNode _fox_loop;

        /// <summary>
        /// Child of _fox; the FoxOut_* methods send their events to its state machine.
        /// </summary>
        protected ControlNode _fox_out;

        public MemoryBoardGameCharacterUiControl(AbstractNode node) : base(node)
        {
        }
        /// <summary>
        /// Sends the same "action_in" event as Fox_ActionIn, but through
        /// PostStateMachineEventAsync, which gives back a task the caller can await.
        /// </summary>
        public Task ShowAsync()
        {
            return _fox.PostStateMachineEventAsync("action_in");
        }

        /// <summary>
        /// Async counterpart of Fox_ActionOut: posts "action_out" to the root fox node and returns
        /// the resulting task.
        /// </summary>
        public Task HideAsync()
        {
            return _fox.PostStateMachineEventAsync("action_out");
        }

        /// <summary>
        /// The Fox_* methods send events only to the root fox node and do not wait for the
        /// resulting transition.
        /// </summary>
        public void Fox_Hide()
        {
            _fox.StateMachine.SendEvent("hide");
        }

        public void Fox_ActionIn()
        {
            _fox.StateMachine.SendEvent("action_in");
        }

        public void Fox_ActionLoopRepeat()
        {
            _fox.StateMachine.SendEvent("action_loop_repeat");
        }

        public void Fox_ActionOut()
        {
            _fox.StateMachine.SendEvent("action_out");
        }

        /// <summary>
        /// The FoxLoop_* group covers the same event names as the FoxOut_* group; the two groups
        /// differ only in which child node receives the event.
        /// </summary>
        public void FoxLoop_Default()
        {
            _fox_loop.StateMachine.SendEvent("default");
        }

        public void FoxLoop_ActionLoop()
        {
            _fox_loop.StateMachine.SendEvent("action_loop");
        }

        public void FoxLoop_ActionOut()
        {
            _fox_loop.StateMachine.SendEvent("action_out");
        }

        public void FoxLoop_CoinsToss()
        {
            _fox_loop.StateMachine.SendEvent("coins_toss");
        }

        public void FoxLoop_ActionIn()
        {
            _fox_loop.StateMachine.SendEvent("action_in");
        }

        public void FoxLoop_Idle()
        {
            _fox_loop.StateMachine.SendEvent("idle");
        }

        public void FoxLoop_Run()
        {
            _fox_loop.StateMachine.SendEvent("run");
        }

        public void FoxLoop_ActionInRepeat()
        {
            _fox_loop.StateMachine.SendEvent("action_in_repeat");
        }

        public void FoxLoop_ActionLoopRepeat()
        {
            _fox_loop.StateMachine.SendEvent("action_loop_repeat");
        }

        public void FoxLoop_ActionOutRepeat()
        {
            _fox_loop.StateMachine.SendEvent("action_out_repeat");
        }

        public void FoxLoop_CoinsTossRepeat()
        {
            _fox_loop.StateMachine.SendEvent("coins_toss_repeat");
        }

        public void FoxLoop_IdleRepeat()
        {
            _fox_loop.StateMachine.SendEvent("idle_repeat");
        }

        public void FoxLoop_RunRepeat()
        {
            _fox_loop.StateMachine.SendEvent("run_repeat");
        }

        /// <summary>
        /// Mirrors the FoxLoop_* group, but sends each event to the fox_out node.
        /// </summary>
        public void FoxOut_Default()
        {
            _fox_out.StateMachine.SendEvent("default");
        }

        public void FoxOut_ActionLoop()
        {
            _fox_out.StateMachine.SendEvent("action_loop");
        }

        public void FoxOut_ActionOut()
        {
            _fox_out.StateMachine.SendEvent("action_out");
        }

        public void FoxOut_CoinsToss()
        {
            _fox_out.StateMachine.SendEvent("coins_toss");
        }

        public void FoxOut_ActionIn()
        {
            _fox_out.StateMachine.SendEvent("action_in");
        }

        public void FoxOut_Idle()
        {
            _fox_out.StateMachine.SendEvent("idle");
        }

        public void FoxOut_Run()
        {
            _fox_out.StateMachine.SendEvent("run");
        }

        public void FoxOut_ActionInRepeat()
        {
            _fox_out.StateMachine.SendEvent("action_in_repeat");
        }

        public void FoxOut_ActionLoopRepeat()
        {
            _fox_out.StateMachine.SendEvent("action_loop_repeat");
        }

        public void FoxOut_ActionOutRepeat()
        {
            _fox_out.StateMachine.SendEvent("action_out_repeat");
        }

        public void FoxOut_CoinsTossRepeat()
        {
            _fox_out.StateMachine.SendEvent("coins_toss_repeat");
        }

        public void FoxOut_IdleRepeat()
        {
            _fox_out.StateMachine.SendEvent("idle_repeat");
        }

        public void FoxOut_RunRepeat()
        {
            _fox_out.StateMachine.SendEvent("run_repeat");
        }

        /// <summary>
        /// The order of lookups matters: fox_loop and fox_out are searched inside _fox, so _fox
        /// must be resolved first. The base call comes last, after every field is assigned.
        /// </summary>
        protected override void InitializeComponents()
        {
            _fox = _sceneObject.FindById<ControlNode>("fox");
            _fox_loop = _fox.FindById<ControlNode>("fox_loop");
            _fox_out = _fox.FindById<ControlNode>("fox_out");
            base.InitializeComponents();
        }
    }
}
