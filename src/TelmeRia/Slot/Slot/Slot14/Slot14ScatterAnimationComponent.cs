/*
 * Adds a start-of-free-spins background animation on top of the expanding-wild scatter animation.
 * Initialize finds the "start_fs_bg" node once. It then registers one animation factory on both
 * the transition into free-spin recovery and the transition from scatter into free spins. Each
 * time the factory is asked, it plays the node's "default" state enter action and then its "show"
 * state enter action.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Components;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.ExpandableWilds;
using Monosyne.Actions.Interval;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot14
{
    /// <summary>
    /// Scatter animation (lines, winLines scaling, scatter icons and so on)
    /// </summary>
    internal class Slot14ScatterAnimationComponent : ExpandableScatterAnimationComponent
    {
        private ControlNode _startFsBg;
        public Slot14ScatterAnimationComponent(IExpandableWildOperations wildOperations) : base(wildOperations)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            // The node is looked up once and kept. The factory reads this field each time it is
            // called.
            _startFsBg = MachineEnvironment.SlotScene.FindById<ControlNode>("start_fs_bg");

            // A method group is passed, so each transition gets a newly built sequence whenever it
            // asks for one.
            GameStateMachine.InitToFreeSpinRecovery.SetLazyAnimation(GetStartFreeSpinsAnimation);
            GameStateMachine.ScatterToFreeSpin.SetLazyAnimation(GetStartFreeSpinsAnimation);
        }

        private AbstractIntervalAction GetStartFreeSpinsAnimation()
        {
            var startDefault = _startFsBg.StateMachine.FindStateById("default").EnterAction;
            var startShow = _startFsBg.StateMachine.FindStateById("show").EnterAction;
            // Playing the "default" enter action first puts the node into that state before "show"
            // plays, so both transitions run the same two steps in the same order.
            return new SequenceInterval(startDefault, startShow);
        }
    }
}
