/*
 * Adds one state, MoveWalkingIcons, to a machine that has the regular behavior, and splices it in
 * after Stop. A condition looked up by key at construction decides whether a stop takes the
 * detour. The new state's exits reuse the Stop transition types, so the choice of the next state
 * stays as it was.
 */
using System.Collections.Generic;
using Monosyne.Fsm;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.WalkingIcons
{
    /// <summary>
    /// While the machine's "IsWalkingIcons" condition holds, a stopped spin passes through the
    /// MoveWalkingIcons state (where the walking icons move to the new response's places) before it
    /// goes on, as from Stop, to the next free spin, the end of the free spins or a scatter.
    /// </summary>
    public class WalkingIconsStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        /// <summary>
        /// Fetched once from the condition provider in the constructor and used by the transition
        /// built from Stop.
        /// </summary>
        private readonly IResponseCondition<TResponse> _isWalkingIcons;

        public override StateMachineBehavior BehaviorType => StateMachineBehavior.WalkingIcons;

        public WalkingIconsStateMachineBehavior(ResponseHolder<TResponse> responseHolder, IConditionProvider conditionProvider)
            : base(responseHolder)
        {
            _isWalkingIcons = conditionProvider.GetCondition<IResponseCondition<TResponse>>(WalkingIconsConstants.IsWalkingIcons);
        }

        /// <summary>
        /// Regular is declared as required because the transitions below build on the "Stop" state
        /// and the states it leads to.
        /// </summary>
        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            // The new state is a response state, and on entry it hands the machine to
            // SendResponseEvent from the base class.
            builder.AddResponseState(GameStateMachineStates.MoveWalkingIcons).SubscribeOnEntered(() => SendResponseEvent(stm));
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            builder.From("Stop")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>(GameStateMachineStates.MoveWalkingIcons,
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, _isWalkingIcons))
                .RefreshTransitionTo<StopToEndFreeSpin<TResponse>>("EndOfFreeSpins")
                .RefreshTransitionTo<StopToFreeSpin<TResponse>>("FreeSpin")
                .RefreshTransitionTo<StopToScatter<TResponse>>("Scatter");

            // These exits are built with the same types and the same ResponseHolder as the Stop
            // exits refreshed above. The next state is therefore picked from the held response
            // exactly as it would be from Stop.
            builder.From(GameStateMachineStates.MoveWalkingIcons)
                .MakeTransitionTo<StopToEndFreeSpin<TResponse>>("EndOfFreeSpins", t => new StopToEndFreeSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToFreeSpin<TResponse>>("FreeSpin", t => new StopToFreeSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToScatter<TResponse>>("Scatter", t => new StopToScatter<TResponse>(t, ResponseHolder));
        }
    }
}
