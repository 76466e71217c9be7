/*
 * State machine behavior that adds no states of its own. It only rewires the exits of the BigWin,
 * MegaWin and SuperWin states so that a response that is an external bonus is routed to Bonus from
 * them.
 */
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
    /// An external bonus game won with a big, mega or super win starts after the celebration: each
    /// celebration state goes to Bonus on such a response before its other exits.
    /// </summary>
    public class ExternalBonusGameAfterExtraWinStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        public override StateMachineBehavior BehaviorType => StateMachineBehavior.Custom;

        public ExternalBonusGameAfterExtraWinStateMachineBehavior(ResponseHolder<TResponse> responseHolder) : base(responseHolder)
        {
        }

        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            // Declares ExtraWin as required because the transitions below start from states named
            // BigWin, MegaWin and SuperWin.
            yield return StateMachineBehavior.ExtraWin;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // One condition instance is shared by the Bonus transitions of all three states.
            var isExternalBonus = new IsExternalBonus<TResponse>();

            foreach (var extraWinState in new[] { "BigWin", "MegaWin", "SuperWin" })
            {
                // Each state ends up with two routes to Bonus: the new conditional transition
                // built from the state's transition, the shared response holder and the condition,
                // and the refreshed StopToBonus. The Idle, Scatter and RegularSpin exits are
                // refreshed after them.
                builder.From(extraWinState)
                    .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("Bonus",
                        t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isExternalBonus))
                    .RefreshTransitionTo<EndFreeSpinToIdle<TResponse>>("Idle")
                    .RefreshTransitionTo<StopToScatter<TResponse>>("Scatter")
                    .RefreshTransitionTo<StopToBonus<TResponse>>("Bonus")
                    .RefreshTransitionTo<StopToRegularSpin<TResponse>>("RegularSpin");
            }
        }
    }
}
