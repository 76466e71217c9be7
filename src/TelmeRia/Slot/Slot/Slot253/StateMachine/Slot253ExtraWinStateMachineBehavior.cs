/*
 * Adds an extra-win layer to the slot state machine with three response states, BigWin, MegaWin
 * and SuperWin. They are entered from EndOfFreeSpins or from Stop when the spin response passes
 * the matching ExtraWinHelper test, and they are left towards RegularSpin or Scatter. States from
 * other behaviours are referred to only by their string names. Every transition receives the
 * shared ResponseHolder, so its condition is judged against the current spin response.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot253.StateMachine
{
    public class Slot253ExtraWinStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        public override StateMachineBehavior BehaviorType =>
            StateMachineBehavior.ExtraWin;

        public Slot253ExtraWinStateMachineBehavior(ResponseHolder<TResponse> responseHolder) : base(responseHolder)
        {
        }

        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            // The transitions below start from the Regular behaviour's states.
            yield return StateMachineBehavior.Regular;
        }

        /// <summary>
        /// These names must exactly match the target strings used in ConfigureTransitions, because
        /// transitions find their states by name.
        /// </summary>
        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            builder.AddResponseState("BigWin");
            builder.AddResponseState("MegaWin");
            builder.AddResponseState("SuperWin");
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // One set of condition objects is built per configuration and shared by all three Stop
            // transitions; the regular-spin condition is composed from the free-spin and re-spin
            // conditions.
            var freeSpinCondition = new IsFreeSpins<TResponse>();
            var reSpinCondition = new IsReSpins<TResponse>();
            var regularSpinCondition = new IsRegularSpin<TResponse>(freeSpinCondition, reSpinCondition);

            // The three targets differ only in the ExtraWinHelper predicate passed in, so which
            // win state follows the end of free spins depends on which predicate the response
            // satisfies.
            builder.From("EndOfFreeSpins")
                .MakeTransitionTo<EndOfFreeSpinExtraWinTransition<TResponse>>("BigWin",
                    t =>
                        new EndOfFreeSpinExtraWinTransition<TResponse>(t, ResponseHolder,
                            ExtraWinHelper.IsBigWin))
                .MakeTransitionTo<EndOfFreeSpinExtraWinTransition<TResponse>>("MegaWin",
                    t =>
                        new EndOfFreeSpinExtraWinTransition<TResponse>(t, ResponseHolder,
                            ExtraWinHelper.IsMegaWin))
                .MakeTransitionTo<EndOfFreeSpinExtraWinTransition<TResponse>>("SuperWin",
                    t =>
                        new EndOfFreeSpinExtraWinTransition<TResponse>(t, ResponseHolder,
                            ExtraWinHelper.IsSuperWin));

            // Unlike the free-spins exits, these transitions also receive the regular-spin
            // condition, so a Stop exit combines the win tier test with the kind of spin.
            builder.From("Stop")
                .MakeTransitionTo<StopToExtraWin<TResponse>>("BigWin",
                    t => new StopToExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsBigWin,
                        regularSpinCondition))
                .MakeTransitionTo<StopToExtraWin<TResponse>>("MegaWin",
                    t => new StopToExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsMegaWin,
                        regularSpinCondition))
                .MakeTransitionTo<StopToExtraWin<TResponse>>("SuperWin",
                    t => new StopToExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsSuperWin,
                        regularSpinCondition));

            // Each win state gets the same two exits: RegularSpin through the Slot253-specific
            // transition and Scatter through the shared StopToScatter.
            builder.From("BigWin")
                .MakeTransitionTo<Slot253StopToRegularSpin<TResponse>>("RegularSpin",
                    t => new Slot253StopToRegularSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToScatter<TResponse>>("Scatter",
                    t => new StopToScatter<TResponse>(t, ResponseHolder));

            builder.From("MegaWin")
                .MakeTransitionTo<Slot253StopToRegularSpin<TResponse>>("RegularSpin",
                    t => new Slot253StopToRegularSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToScatter<TResponse>>("Scatter",
                    t => new StopToScatter<TResponse>(t, ResponseHolder));

            builder.From("SuperWin")
                .MakeTransitionTo<Slot253StopToRegularSpin<TResponse>>("RegularSpin",
                    t => new Slot253StopToRegularSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToScatter<TResponse>>("Scatter",
                    t => new StopToScatter<TResponse>(t, ResponseHolder));
        }
    }
}
