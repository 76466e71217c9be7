/*
 * State machine behavior that requires the Regular behavior and adds one hook. On entering
 * Scatter, it sends the current response to the state machine as a ResponseEvent. It adds no
 * transitions of its own.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot268.StateMachine
{
    public class Slot268StateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        public Slot268StateMachineBehavior(ResponseHolder<TResponse> responseHolder) : base(responseHolder)
        {
        }

        public override StateMachineBehavior BehaviorType => StateMachineBehavior.Slot108;

        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            // Depends on the Regular behavior, which adds the Scatter state.
            yield return StateMachineBehavior.Regular;
        }

        /// <summary>
        /// The lambda reads CurrentResponse each time Scatter is entered, so the event carries the
        /// response current at entry, not the one current when states are configured.
        /// </summary>
        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, Monosyne.Fsm.ExclusiveState stm)
        {
            builder.OnState("Scatter")
                .SubscribeOnEntered(() => stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)));
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            return;
        }
    }
}
