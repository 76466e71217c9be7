/*
 * Adds a "StickWalkingIcons" state that sends a SpinEvent as soon as it is entered. "FreeSpin"
 * moves into it when the registered "IsWalkingIconsStick" condition holds. From there a
 * FreeSpinToMakeRequest transition goes to "MakeRequest" and reuses the action of FreeSpin's own
 * transition. On entering "Scatter", the current response is sent again as a ResponseEvent. The
 * "FreeSpin", "Scatter" and "MakeRequest" states come from the Regular behavior, and the condition
 * has to be registered before the transitions are configured.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot261.Controllers
{
    /// <summary>
    /// Adds a step between free spins and the next request where moving icons are held in place;
    /// needs the regular behavior's free-spin and scatter states.
    /// </summary>
    public class Slot261StateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse> where TResponse: SpinResponse
    {
        private readonly IConditionProvider _conditionProvider;
        
        public override StateMachineBehavior BehaviorType => StateMachineBehavior.FreeSpinsWithWildSticksStates;

        public Slot261StateMachineBehavior(ResponseHolder<TResponse> responseHolder,
            IConditionProvider conditionProvider) : base(responseHolder)
        {
            _conditionProvider = conditionProvider;
        }


        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            // The Regular behavior is required because the states this class refers to,
            // "FreeSpin", "Scatter" and "MakeRequest", belong to it.
            yield return StateMachineBehavior.Regular;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            builder
                .AddState(new ExclusiveState(0) {Id = "StickWalkingIcons"})
                .SubscribeOnEntered(() =>
                {
                    // The SpinEvent sent on entry gives the state machine an event to test, so the
                    // transition from "StickWalkingIcons" toward "MakeRequest" can fire without
                    // outside input.
                    stm.SendEvent(new SpinEvent());
                });

            builder
                .OnState("Scatter")
                .SubscribeOnEntered(() =>
                {
                    // Sends the holder's current response as a new event on entering "Scatter",
                    // giving that state's transitions a response event to test.
                    stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse));
                });
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // The condition is fetched by name from the provider, which fails to resolve if
            // "IsWalkingIconsStick" was not registered first.
            var stickCondition = _conditionProvider.GetCondition<ICondition>("IsWalkingIconsStick");

            builder
                .From("FreeSpin")
                .MakeTransitionTo<ConditionalTransition>("StickWalkingIcons",
                    t => new ConditionalTransition(t, stickCondition));

            builder
                .From("StickWalkingIcons")
                .BuildTransitionTo<FreeSpinToMakeRequest>("MakeRequest",
                    t => new FreeSpinToMakeRequest(t))
                .TakingActionFrom("FreeSpin");
        }
    }
}
