/*
 * Custom behavior that makes entering the BigWin, MegaWin or SuperWin state send a response event
 * carrying the current response into the state machine. It adds no states or transitions of its
 * own. It requires ExtraWin because OnState can only find states that an earlier applied behavior
 * has added. Its Custom type exempts it from the duplicate check in GenericGameStateMachine.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    public class ExtraWinStateTransitionBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        public ExtraWinStateTransitionBehavior(ResponseHolder<TResponse> responseHolder) : base(responseHolder)
        {
        }

        public override StateMachineBehavior BehaviorType => StateMachineBehavior.Custom;

        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.ExtraWin;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            // The same handler is attached to each of the three tiers, so each entry into any tier
            // state sends one event.
            builder.OnState("BigWin").SubscribeOnEntered(() => SendResponseEvent(stm));
            builder.OnState("MegaWin").SubscribeOnEntered(() => SendResponseEvent(stm));
            builder.OnState("SuperWin").SubscribeOnEntered(() => SendResponseEvent(stm));
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
        }
    }
}
