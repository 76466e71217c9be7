/*
 * Extends the spin state machine for Slot283, on top of the Regular and ExtraWin behaviors, by
 * adding a before-bonus animation state and rerouting how a spin reaches Bonus. On entering that
 * new state, or the existing Scatter, MegaWin, BigWin and EndOfFreeSpins states, it sends the
 * response event to the exclusive state machine. From Stop, a bonus response either shows a
 * before-bonus win celebration first or goes straight to BeforeBonusAnimationsState. From there it
 * enters Bonus. After Bonus, the bonus-to-win conditions pick an optional BigWin, MegaWin or
 * SuperWin. The conditions come from the injected provider by string key, and the states are
 * matched by string name.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot283
{
    public class Slot283StateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        /// <summary>
        /// Source of the named conditions that ConfigureTransitions fetches. Each key must match a
        /// condition the provider can resolve.
        /// </summary>
        private readonly IConditionProvider _conditionProvider;

        public Slot283StateMachineBehavior(ResponseHolder<TResponse> responseHolder, IConditionProvider conditionProvider) : base(responseHolder)
        {
            _conditionProvider = conditionProvider;
        }


        public override StateMachineBehavior BehaviorType => StateMachineBehavior.Slot283;

        /// <summary>
        /// Apart from BeforeBonusAnimationsState, the states and transitions used below are only
        /// looked up or changed by name, so this behavior relies on the Regular and ExtraWin
        /// behaviors listed here.
        /// </summary>
        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ExtraWin;
        }


        /// <summary>
        /// AddResponseState creates the new before-bonus state, while OnState attaches to states
        /// that already exist. Every entry handler does the same thing: it forwards the current
        /// response event to stm.
        /// </summary>
        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            // Uses the shared constant so that this name matches the From(...) and
            // MakeTransitionTo(...) strings used for the same state in ConfigureTransitions.
            builder.AddResponseState(Slot283StateMachineStates.BeforeBonusAnimationsState)
                .SubscribeOnEntered(() =>
                {
                    SendResponseEvent(stm);
                });
            
            builder.OnState("Scatter")
                .SubscribeOnEntered(() =>
                {
                    SendResponseEvent(stm);
                });
            
            builder.OnState("MegaWin")
                .SubscribeOnEntered(() =>
                {
                    SendResponseEvent(stm);
                });
            
            builder.OnState("BigWin")
                .SubscribeOnEntered(() =>
                {
                    SendResponseEvent(stm);
                });
            
            builder.OnState("EndOfFreeSpins")
                .SubscribeOnEntered(() =>
                {
                    SendResponseEvent(stm);
                });
        }
        
        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // Drops the default Scatter-to-RegularSpin route, so Scatter continues only through
            // the transitions that remain.
            builder.From("Scatter")
                .RemoveTransitionTo<ScatterToRegularSpin<TResponse>>("RegularSpin");

            // Replaces the existing Stop-to-ImmediatelyStop transition with the
            // StopToImmediatelyStop type.
            builder.From("Stop")
                .RefreshTransitionTo<StopToImmediatelyStop<TResponse>>("ImmediatelyStop");
            // BonusTo* conditions guard the routes out of Bonus and the exclusion test below.
            // BeforeBonus* conditions guard the celebrations shown before the bonus starts.
            var bonusToBigWinCondition = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("BonusToBigWin");
            var bonusToMegaWinCondition = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("BonusToMegaWin");
            var bonusToSuperWinCondition = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("BonusToSuperWin");
            var bonusCondition = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("IsBonus");
            var beforeBonusBigWin = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("BeforeBonusBigWin");
            var beforeBonusMega = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("BeforeBonusMegaWin");
            var beforeBonusSuper = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("BeforeBonusSuperWin");

            
            // Each transition wraps its condition with ResponseHolder, so the check runs against
            // the response being held when the transition is evaluated.
            builder.From("Stop")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("BigWin", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, beforeBonusBigWin))
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("MegaWin", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, beforeBonusMega))
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("SuperWin", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, beforeBonusSuper));

            // The three inversions exclude the big-win, mega-win and super-win routes from Bonus,
            // so a response matching any of them does not pass here.
            var isNotExtraWinCondition = bonusToBigWinCondition.GetInverted().And(bonusToMegaWinCondition.GetInverted()).And(bonusToSuperWinCondition.GetInverted());
            // Example: IsBonus is true and all three BonusTo* conditions are false, so Stop moves
            // directly to the before-bonus animations.
            builder.From("Stop")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("BeforeBonusAnimationsState", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isNotExtraWinCondition.And(bonusCondition)));


            // Chooses which win celebration follows Bonus. Each route is taken only when its own
            // BonusTo* condition holds.
            builder.From("Bonus")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("BigWin", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, bonusToBigWinCondition))
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("MegaWin", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, bonusToMegaWinCondition))
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("SuperWin", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, bonusToSuperWinCondition));

            // After a win celebration, a response that still satisfies IsBonus continues to the
            // before-bonus animations. The same rule is repeated for MegaWin and SuperWin.
            builder.From("BigWin")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("BeforeBonusAnimationsState", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, bonusCondition));
            
            builder.From("MegaWin")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("BeforeBonusAnimationsState", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, bonusCondition));
            
            builder.From("SuperWin")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("BeforeBonusAnimationsState", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, bonusCondition));


            // No condition is passed here, so once the before-bonus state is active, the route to
            // Bonus is decided by the StopToBonus transition type itself.
            builder.From(Slot283StateMachineStates.BeforeBonusAnimationsState)
                .BuildTransitionTo<StopToBonus<TResponse>>("Bonus", t => new StopToBonus<TResponse>(t, ResponseHolder));
        }
    }
}
