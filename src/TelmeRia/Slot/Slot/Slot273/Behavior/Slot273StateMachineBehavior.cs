/*
 * Adds this slot's hold-and-spin free spins transitions to the state machine and adds no states.
 * Each transition is a ConditionalResponseTransition that tests the held spin response against a
 * condition fetched by name from the condition provider, so every name used here must be
 * registered there. The linked states (InitGame, Bonus, BonusRecovery, MegaWin, BigWin,
 * EndOfFreeSpins) are only referenced by name and are not declared in this class.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;
using System.Collections.Generic;
using StateMachineBehavior = TelmeRia.Core.BaseGame.GenericStateMachine.StateMachineBehavior;

namespace TelmeRia.Slot.Slot.Slot273.Behavior
{
    /// <summary>
    /// Adds transitions on top of the Regular and ExtraWin behaviors listed in
    /// GetRequiredBehavior, so those must also be configured.
    /// </summary>
    public class Slot273StateMachineBehavior<TResponse> :  StateMachineBehaviorBase<TResponse>
       where TResponse : SpinResponse
    {
        private readonly IConditionProvider _conditionProvider;

        public Slot273StateMachineBehavior(ResponseHolder<TResponse> responseHolder, IConditionProvider conditionProvider) : base(responseHolder)
        {
            _conditionProvider = conditionProvider;
        }

        /// <summary>
        /// The behavior type this class registers under.
        /// </summary>
        public override StateMachineBehavior BehaviorType => StateMachineBehavior.HoldAndSpinFreeSpins;

        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ExtraWin;
        }

        /// <summary>
        /// Left empty on purpose: this behavior only contributes transitions, configured below.
        /// </summary>
        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            //no-op
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // Lets game start go from InitGame straight into BonusRecovery when the held response
            // meets this condition.
            var initToFreeSpinsRecoveryCondition = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsBonusAndFreeSpinsRecovery");
            builder.From("InitGame").MakeTransitionTo<ConditionalResponseTransition<TResponse>>("BonusRecovery", t =>
                new ConditionalResponseTransition<TResponse>(t, ResponseHolder, initToFreeSpinsRecoveryCondition));

            var bonusToBigWinCondition = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("BonusToBigWin");
            var bonusToMegaWinCondition = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("BonusToMegaWin");

            // Bonus and BonusRecovery get the same MegaWin, BigWin and EndOfFreeSpins conditions,
            // so both paths leave the bonus the same way. From each source state, MegaWin is added
            // before BigWin, and EndOfFreeSpins comes last.
            builder.From("Bonus").MakeTransitionTo<ConditionalResponseTransition<TResponse>>("MegaWin", t =>
                new ConditionalResponseTransition<TResponse>(t, ResponseHolder, bonusToMegaWinCondition));

            builder.From("Bonus").MakeTransitionTo<ConditionalResponseTransition<TResponse>>("BigWin", t =>
                new ConditionalResponseTransition<TResponse>(t, ResponseHolder, bonusToBigWinCondition));

            builder.From("BonusRecovery").MakeTransitionTo<ConditionalResponseTransition<TResponse>>("MegaWin", t =>
                new ConditionalResponseTransition<TResponse>(t, ResponseHolder, bonusToMegaWinCondition));
            builder.From("BonusRecovery").MakeTransitionTo<ConditionalResponseTransition<TResponse>>("BigWin", t =>
                new ConditionalResponseTransition<TResponse>(t, ResponseHolder, bonusToBigWinCondition));

            // The end-of-free-spins transitions are registered after the win transitions from both
            // Bonus and BonusRecovery.
            var endOfFreeSpinsCondition = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsFreeSpinsEnd");
            builder.From("Bonus").MakeTransitionTo<ConditionalResponseTransition<TResponse>>("EndOfFreeSpins", t =>
                new ConditionalResponseTransition<TResponse>(t, ResponseHolder, endOfFreeSpinsCondition));

            builder.From("BonusRecovery").MakeTransitionTo<ConditionalResponseTransition<TResponse>>("EndOfFreeSpins", t =>
                new ConditionalResponseTransition<TResponse>(t, ResponseHolder, endOfFreeSpinsCondition));

        }
    }
}
