/*
 * Hooks the game state machine for responses of SpinResponse or a derived type, re-sending the
 * current response as an event when Scatter, EndOfFreeSpins, BigWin or MegaWin is entered. It
 * overrides both the state and the transition configuration steps, but adds only these entry hooks
 * and no transitions.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot256
{
    public class Slot256StateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        /// <summary>
        /// The holder is passed to the base class, which exposes it as ResponseHolder for the entry
        /// hooks below.
        /// </summary>
        public Slot256StateMachineBehavior(ResponseHolder<TResponse> responseHolder) : base(responseHolder)
        {
        }

        public override StateMachineBehavior BehaviorType => StateMachineBehavior.Slot256;

        /// <summary>
        /// The Regular and ExtraWin behaviors, whose states it hooks, must be present alongside this one.
        /// </summary>
        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ExtraWin;
        }

        /// <summary>
        /// Each hook reads ResponseHolder.CurrentResponse when its state is entered, not when the
        /// hook is configured, so the event carries whatever response is current at that moment.
        /// </summary>
        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, Monosyne.Fsm.ExclusiveState stm)
        {
            // On entering each of these states the current response is re-sent as an event, so
            // transitions inside the state can evaluate it.
            builder
                .OnState("Scatter")
                .SubscribeOnEntered(() => { stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)); });
            
            builder
                .OnState("EndOfFreeSpins")
                .SubscribeOnEntered(() => { stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)); });
            
            builder
                .OnState("BigWin")
                .SubscribeOnEntered(() => { stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)); });
            
            builder
                .OnState("MegaWin")
                .SubscribeOnEntered(() => { stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)); });
        }

        /// <summary>
        /// This behavior adds no transitions of its own.
        /// </summary>
        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
        }
    }
}
