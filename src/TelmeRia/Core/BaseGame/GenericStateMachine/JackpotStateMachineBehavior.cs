/*
 * Adds a Jackpot response state that sends the current response as an event on entry. It is
 * reached from Stop when the provider's "IsAnyJackpot" condition holds. From Jackpot the machine
 * can go to the free-spin, scatter, bonus, regular-spin, extra-win tier and end-of-free-spins
 * states. Regular and ExtraWin are required so that Stop, the three tier states and EndOfFreeSpins
 * are already in the holder when the transitions look them up. Some conditions are built locally;
 * others are fetched by name from the injected provider.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    /// <summary>
    /// State machine behavior for the Jackpot state
    /// </summary>
    public class JackpotStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        /// <summary>
        /// Conditions are resolved from it by string key when ConfigureTransitions runs, so each
        /// key used below must be registered there by then.
        /// </summary>
        private readonly IConditionProvider _conditionProvider;

        public override StateMachineBehavior BehaviorType => StateMachineBehavior.Jackpot;

        public JackpotStateMachineBehavior(ResponseHolder<TResponse> responseHolder,
            IConditionProvider conditionProvider) : base(responseHolder)
        {
            _conditionProvider = conditionProvider;
        }

        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ExtraWin;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            builder.AddResponseState("Jackpot")
                .SubscribeOnEntered(() => SendResponseEvent(stm));
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            var isFreeSpinsCondition = new IsFreeSpins<TResponse>();
            var isReSpinsCondition = new IsReSpins<TResponse>();

            // The combined free-spins and re-spins condition is inverted to give the regular-spin
            // guard for the tier exits. This takes the place of the IsRegularSpin object used in
            // ExtraWinStateMachineBehavior.
            var isWinMessage = new CompositeResponseCondition<TResponse>(false, isFreeSpinsCondition, isReSpinsCondition);
            var regularSpinCondition = isWinMessage.GetInverted();
            
            // Both conditions are fetched once here, and each instance is shared by the transition
            // built with it.
            var jackpotCondition = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsAnyJackpot");
            var isFreeSpinsEnd = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsFreeSpinsEnd");
                
                
            // This adds one more outgoing transition to Stop, alongside those that Regular and
            // ExtraWin already registered there.
            builder.From("Stop")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("Jackpot",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, jackpotCondition));

            // The exits from Jackpot reuse the Stop-style transition classes, including
            // StopToExtraWin with the same tier predicates and guard that ExtraWin uses from Stop.
            // The last exit goes to EndOfFreeSpins when the provider's "IsFreeSpinsEnd" condition
            // holds.
            builder.From("Jackpot")
                .MakeTransitionTo<StopToFreeSpin<TResponse>>("FreeSpin",
                    t => new StopToFreeSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToScatter<TResponse>>("Scatter",
                    t => new StopToScatter<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToBonus<TResponse>>("Bonus",
                    t => new StopToBonus<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToRegularSpin<TResponse>>(
                    "RegularSpin",
                    t => new StopToRegularSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToExtraWin<TResponse>>("BigWin",
                    t => new StopToExtraWin<TResponse>(t, ResponseHolder, (type) => type.IsBigWin(),
                        regularSpinCondition))
                .MakeTransitionTo<StopToExtraWin<TResponse>>("MegaWin",
                    t => new StopToExtraWin<TResponse>(t, ResponseHolder, (type) => type.IsMegaWin(),
                        regularSpinCondition))
                .MakeTransitionTo<StopToExtraWin<TResponse>>("SuperWin",
                    t => new StopToExtraWin<TResponse>(t, ResponseHolder, (type) => type.IsSuperWin(),
                        regularSpinCondition))
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("EndOfFreeSpins",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isFreeSpinsEnd));
        }
    }
}
