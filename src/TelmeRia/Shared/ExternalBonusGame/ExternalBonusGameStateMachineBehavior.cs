using System.Collections.Generic;
using Monosyne.Fsm;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Conditions;

namespace TelmeRia.Shared.ExternalBonusGame
{
    /// <summary>
    /// A spin whose response opens an external bonus game (IsExternalBonus) goes from Stop to Bonus;
    /// the Stop exits to free and regular spins, which such a response also passes, are put behind it.
    /// </summary>
    public class ExternalBonusGameStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        public override StateMachineBehavior BehaviorType => StateMachineBehavior.BonusGame;

        public ExternalBonusGameStateMachineBehavior(ResponseHolder<TResponse> responseHolder) : base(responseHolder)
        {
        }

        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            var isExternalBonus = new IsExternalBonus<TResponse>();

            builder.From("Stop")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("Bonus",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isExternalBonus))
                .RefreshTransitionTo<StopToFreeSpin<TResponse>>("FreeSpin")
                .RefreshTransitionTo<StopToRegularSpin<TResponse>>("RegularSpin");
        }
    }
}
