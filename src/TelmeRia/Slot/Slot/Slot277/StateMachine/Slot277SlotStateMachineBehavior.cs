/*
 * Extends the shared slot state machine with a Progression state between a stopped regular spin
 * and the next spin, and routes bonus and extra-win states through it. ConfigureStates adds
 * Progression and makes it, RegularSpin, BigWin and MegaWin send a response event on entry.
 * ConfigureTransitions looks up three named conditions and combines them into guards on
 * transitions out of Bonus, BonusRecovery, Stop, Progression, BigWin and MegaWin.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot277.StateMachine
{
    /// <summary>
    /// Adds this machine's Progression, big-win and mega-win flow on top of the regular and
    /// extra-win behaviors it declares as required.
    /// </summary>
    public class Slot277SlotStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse> where TResponse : SpinResponse
    {
        private readonly IResponseProvider<TResponse> _responseProvider;
        private readonly IConditionProvider _conditionProvider;

        public Slot277SlotStateMachineBehavior(ResponseHolder<TResponse> responseHolder,
            IResponseProvider<TResponse> responseProvider,
            IConditionProvider conditionProvider) : base(responseHolder)
        {
            _responseProvider = responseProvider;
            _conditionProvider = conditionProvider;
        }

        public override StateMachineBehavior BehaviorType => StateMachineBehavior.Slot277;

        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ExtraWin;
        }

        /// <summary>
        /// Only Progression is added here; the other states are reached through OnState, so they
        /// must already exist on the builder.
        /// </summary>
        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            builder
                .AddResponseState("Progression")
                .SubscribeOnEntered(() => SendResponseEvent(stm));
            
            builder
                .OnState("RegularSpin")
                .SubscribeOnEntered(() => SendResponseEvent(stm));

            builder
                .OnState("BigWin")
                .SubscribeOnEntered(() => SendResponseEvent(stm));

            builder
                .OnState("MegaWin")
                .SubscribeOnEntered(() => SendResponseEvent(stm));
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // The names must match conditions registered with the provider; the guards below
            // combine them with And and GetInverted.
            var isRegularSpinCondition = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("IsRegularSpins");
            var isExtraWin = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("IsExtraWin");
            var isJackpotsExtraWin = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("IsExtraWinAfterJackpot");
            
            // A regular-spin result goes from Bonus to BigWin or MegaWin when the matching
            // ExtraWinHelper check holds; BonusRecovery gets the same pair below.
            builder
                .From("Bonus")
                .MakeTransitionTo<StopToExtraWin<TResponse>>("BigWin", t => new StopToExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsBigWin, isRegularSpinCondition))
                .MakeTransitionTo<StopToExtraWin<TResponse>>("MegaWin", t => new StopToExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsMegaWin, isRegularSpinCondition));
            builder
                .From("BonusRecovery")
                .MakeTransitionTo<StopToExtraWin<TResponse>>("BigWin", t => new StopToExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsBigWin, isRegularSpinCondition))
                .MakeTransitionTo<StopToExtraWin<TResponse>>("MegaWin", t => new StopToExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsMegaWin, isRegularSpinCondition));
            
            // Stop leads to Progression only for a regular spin with no extra win; a regular spin
            // that does have an extra win fails this guard.
            builder
                .From("Stop")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("Progression", t => new ConditionalResponseTransition<TResponse>(t,
                    ResponseHolder,isRegularSpinCondition.And(isExtraWin.GetInverted())));

            // Progression goes to RegularSpin for a regular-spin response or to Bonus for a bonus
            // response; the Bonus transition reuses the action of the StopToBonus transition from
            // Stop. These guards read _responseProvider rather than ResponseHolder.
            builder
                .From("Progression")
                .MakeTransitionTo<ConditionalTransition>("RegularSpin", t => new ConditionalTransition(t, isRegularSpinCondition.ToResponseCondition().WrapWithProvider(_responseProvider)))
                .BuildTransitionTo<ConditionalTransition>("Bonus", t => new ConditionalTransition(t, new IsBonus<TResponse>().WrapWithProvider(_responseProvider)))
                .TakingActionFromOther<StopToBonus<TResponse>>("Stop");

            // On a regular spin, a big win goes straight to Idle when the extra win followed a
            // jackpot, otherwise through Progression. The guards are complements, so exactly one
            // holds for a regular spin and neither for any other spin.
            builder
                .From("BigWin")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("Idle", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder,isRegularSpinCondition.And(isJackpotsExtraWin)))
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("Progression", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder,isRegularSpinCondition.And(isJackpotsExtraWin.GetInverted())));

            // MegaWin uses the same pair of guards as BigWin.
            builder
                .From("MegaWin")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("Idle", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder,isRegularSpinCondition.And(isJackpotsExtraWin)))
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("Progression", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder,isRegularSpinCondition.And(isJackpotsExtraWin.GetInverted())));
        }
    }
}
