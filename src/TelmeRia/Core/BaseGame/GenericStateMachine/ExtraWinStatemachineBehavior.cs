/*
 * Adds the three extra-win response states (BigWin, MegaWin, SuperWin) and wires transitions into
 * and out of them on top of the Regular behavior. The From and MakeTransitionTo calls look up
 * states such as EndOfFreeSpins, Stop, Idle, Scatter, Bonus and RegularSpin by name. Those states
 * must already be in the shared holder, which is why Regular is required. Entries come from
 * EndOfFreeSpins and from Stop, one transition per tier, each picking its tier with a predicate on
 * the win type. Every tier state then gets the same four exits.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    public class ExtraWinStateMachineBehavior<TResponse>: StateMachineBehaviorBase<TResponse> where TResponse: SpinResponse
    {
        public override StateMachineBehavior BehaviorType => StateMachineBehavior.ExtraWin;

        public ExtraWinStateMachineBehavior(ResponseHolder<TResponse> responseHolder ): base(responseHolder)
        {
        }

        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            // These states get no entry handler here; ExtraWinStateTransitionBehavior subscribes
            // the response event on them once this behavior has been applied.
            builder.AddResponseState("BigWin");
            builder.AddResponseState("MegaWin");
            builder.AddResponseState("SuperWin");
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            var isFreeSpinsCondition = new IsFreeSpins<TResponse>();
            var isReSpinsCondition = new IsReSpins<TResponse>();

            // The regular-spin guard is built from the free-spins and re-spins conditions and is
            // passed only to the transitions out of Stop. The EndOfFreeSpins entries below do not
            // get it.
            var regularSpinCondition = new IsRegularSpin<TResponse>(isFreeSpinsCondition, isReSpinsCondition);

            // Each tier transition from EndOfFreeSpins gets its own predicate. For example, the
            // MegaWin transition is built with type.IsMegaWin(), so only that tier's check decides
            // it, along with whatever the transition class itself checks.
            builder.From("EndOfFreeSpins")
                .MakeTransitionTo<EndOfFreeSpinExtraWinTransition<TResponse>>("BigWin",
                    t => new EndOfFreeSpinExtraWinTransition<TResponse>(t, ResponseHolder, type => type.IsBigWin()))
                .MakeTransitionTo<EndOfFreeSpinExtraWinTransition<TResponse>>("MegaWin",
                    t => new EndOfFreeSpinExtraWinTransition<TResponse>(t, ResponseHolder, type => type.IsMegaWin()))
                .MakeTransitionTo<EndOfFreeSpinExtraWinTransition<TResponse>>("SuperWin",
                    t => new EndOfFreeSpinExtraWinTransition<TResponse>(t, ResponseHolder, type => type.IsSuperWin()));

            // These use the same three tier predicates as above, plus the shared
            // regularSpinCondition instance, which all three Stop transitions reference.
            builder.From("Stop")
                .MakeTransitionTo<StopToExtraWin<TResponse>>("BigWin",
                    t => new StopToExtraWin<TResponse>(t, ResponseHolder, type => type.IsBigWin(),
                        regularSpinCondition))
                .MakeTransitionTo<StopToExtraWin<TResponse>>("MegaWin",
                    t => new StopToExtraWin<TResponse>(t, ResponseHolder, type => type.IsMegaWin(),
                        regularSpinCondition))
                .MakeTransitionTo<StopToExtraWin<TResponse>>("SuperWin",
                    t => new StopToExtraWin<TResponse>(t, ResponseHolder, type => type.IsSuperWin(),
                        regularSpinCondition));

            // The builder returned for BigWin's Idle exit is kept so the remaining exits can be
            // chained from it.
            var endFreeSpinTransition = builder.From("BigWin")
                .MakeTransitionTo<EndFreeSpinToIdle<TResponse>>("Idle",
                    t => new EndFreeSpinToIdle<TResponse>(t, ResponseHolder));
            // The Scatter exit is made with BuildTransitionTo so TakingActionFrom("Stop") can be
            // set on it. Then() returns to the chain that adds the Bonus and RegularSpin exits.
            endFreeSpinTransition.BuildTransitionTo<StopToScatter<TResponse>>(
                    "Scatter",
                    t => new StopToScatter<TResponse>(t, ResponseHolder))
                .TakingActionFrom("Stop").Then()
                .MakeTransitionTo<StopToBonus<TResponse>>("Bonus",
                    t => new StopToBonus<TResponse>(t, ResponseHolder)).MakeTransitionTo<StopToRegularSpin<TResponse>>(
                    "RegularSpin",
                    t => new StopToRegularSpin<TResponse>(t, ResponseHolder));

            // MegaWin gets exactly the same exits as BigWin; a change to one of the three exit
            // blocks needs repeating in the other two.
            var megaWinEndFreeSpinTransition = builder.From("MegaWin")
                .MakeTransitionTo<EndFreeSpinToIdle<TResponse>>("Idle",
                    t => new EndFreeSpinToIdle<TResponse>(t, ResponseHolder));
            megaWinEndFreeSpinTransition.BuildTransitionTo<StopToScatter<TResponse>>(
                    "Scatter",
                    t => new StopToScatter<TResponse>(t, ResponseHolder))
                .TakingActionFrom("Stop").Then()
                .MakeTransitionTo<StopToBonus<TResponse>>("Bonus",
                    t => new StopToBonus<TResponse>(t, ResponseHolder)).MakeTransitionTo<StopToRegularSpin<TResponse>>(
                    "RegularSpin",
                    t => new StopToRegularSpin<TResponse>(t, ResponseHolder));

            // SuperWin gets the same four exits, with the Scatter exit again taking its action
            // from Stop.
            var superWinEndFreeSpinTransition = builder.From("SuperWin")
                .MakeTransitionTo<EndFreeSpinToIdle<TResponse>>("Idle",
                    t => new EndFreeSpinToIdle<TResponse>(t, ResponseHolder));
            superWinEndFreeSpinTransition.BuildTransitionTo<StopToScatter<TResponse>>(
                    "Scatter",
                    t => new StopToScatter<TResponse>(t, ResponseHolder))
                .TakingActionFrom("Stop").Then()
                .MakeTransitionTo<StopToBonus<TResponse>>("Bonus",
                    t => new StopToBonus<TResponse>(t, ResponseHolder)).MakeTransitionTo<StopToRegularSpin<TResponse>>(
                    "RegularSpin",
                    t => new StopToRegularSpin<TResponse>(t, ResponseHolder));
        }
    }
}
