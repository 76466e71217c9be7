/*
 * Defines the SlotRespinsRetrigger behavior of the game state machine. It requires the Regular and
 * ReSpins behaviors, adds no states, and adds two transitions that reuse slot 252's transition
 * classes with the shared response holder.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot252.Transitions;

namespace TelmeRia.Slot.Slot.Slot264.GameStateMachine
{
    /// <summary>
    /// Adds respin retrigger transitions on top of the regular and respins behaviors.
    /// </summary>
    public class Slot264GameStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        public override StateMachineBehavior BehaviorType => StateMachineBehavior.SlotRespinsRetrigger;


        public Slot264GameStateMachineBehavior(ResponseHolder<TResponse> responseHolder)
            : base(responseHolder)
        {
        }
        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ReSpins;
        }
        /// <summary>
        /// Left empty; the states named in the transitions are not created here.
        /// </summary>
        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, Monosyne.Fsm.ExclusiveState stm)
        {
        }
        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // From InitGame the machine can go to RespinsRecovery, and from Stop back into Respins
            // as a retrigger; each transition object decides when it applies.
            builder.From("InitGame")
                .MakeTransitionTo("RespinsRecovery", t => new Slot252InitToRespinsRecoveryTransition<TResponse>(t, ResponseHolder));

            builder.From("Stop")
                .MakeTransitionTo("Respins", t => new Slot252StopToRespinsRetriggerTransition<TResponse>(t, ResponseHolder));
        }
    }
}
