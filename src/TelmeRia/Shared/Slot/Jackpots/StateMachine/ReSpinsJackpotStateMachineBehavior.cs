/*
 * Adds state machine transitions for respins reached from a jackpot, for spin responses of type
 * TResponse. It contributes no states of its own and only links the Jackpot state to the
 * BeginRespins, Respins and EndOfRespins states. The Jackpot and ReSpins behaviors are declared as
 * requirements, and every transition is built with the shared response holder.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.RespinsSlot.Transitions;
using Monosyne.Fsm;
using static TelmeRia.Core.BaseGame.GenericStateMachine.StateMachineBehavior;

namespace TelmeRia.Shared.Slot.Jackpots.StateMachine
{
    public class ReSpinsJackpotStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        public ReSpinsJackpotStateMachineBehavior(ResponseHolder<TResponse> responseHolder) : base(responseHolder)
        {
        }

        /// <summary>
        /// Registered as the ReSpinsJackpot behavior; the Jackpot and ReSpins behaviors must also be
        /// present.
        /// </summary>
        public override StateMachineBehavior BehaviorType => ReSpinsJackpot;

        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return Jackpot;
            yield return ReSpins;
        }

        /// <summary>
        /// Adds no states; this behavior only configures transitions.
        /// </summary>
        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {

        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // All three transitions start at Jackpot, and each factory hands its new transition
            // the same ResponseHolder.
            builder.From("Jackpot")
                .MakeTransitionTo<StopToBeginRespins<TResponse>>("BeginRespins",
                    t => new StopToBeginRespins<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToRespins<TResponse>>("Respins",
                    t => new StopToRespins<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToEndRespins<TResponse>>("EndOfRespins",
                    t => new StopToEndRespins<TResponse>(t, ResponseHolder));
        }
    }
}
