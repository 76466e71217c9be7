/*
 * Extends the game state machine so that spins which trigger free spins pass through a
 * ScatterCounters response state before reaching Scatter. The Regular and ExtraWin behaviors
 * supply the other states, conditions are looked up by name, and response events are sent on
 * entering three states.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;

namespace TelmeRia.Slot.Slot.Slot290.StateMachine
{
    public class Slot290StateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        private readonly IConditionProvider _conditionProvider;

        public override StateMachineBehavior BehaviorType => StateMachineBehavior.TestBehavior;

        public Slot290StateMachineBehavior(ResponseHolder<TResponse> responseHolder, IConditionProvider conditionProvider)
            : base(responseHolder)
        {
            _conditionProvider = conditionProvider;
        }
        
        /// <summary>
        /// This behavior builds on the regular and extra-win behaviors, whose states such as Stop,
        /// BigWin, Scatter and EndOfFreeSpins are referenced below.
        /// </summary>
        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ExtraWin;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            // ScatterCounters is added here, while EndOfFreeSpins and Scatter already exist and
            // are only looked up with OnState. All three send the response event to stm when
            // entered.
            builder
                .AddResponseState("ScatterCounters")
                .SubscribeOnEntered(() => SendResponseEvent(stm));

            builder
                .OnState("EndOfFreeSpins")
                .SubscribeOnEntered(() => SendResponseEvent(stm));

            builder
                .OnState("Scatter")
                .SubscribeOnEntered(() => SendResponseEvent(stm));
        }
        
        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // The conditions are resolved by string name, so these names must match the ones known
            // to the condition provider.
            var triggerFs = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsFreeSpinsStart");
            var extraWin = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsExtraWin");

            // From Stop, ScatterCounters is entered only when free spins start and the spin is not
            // an extra win. Extra-win spins take no transition here.
            builder.From("Stop")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("ScatterCounters",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, triggerFs.And(extraWin.GetInverted())));

            // After BigWin, MegaWin or SuperWin only the free-spin trigger is checked. These three
            // transitions are built with TakingActionFrom("Stop") rather than made directly.
            builder.From("BigWin")
                .BuildTransitionTo<ConditionalResponseTransition<TResponse>>("ScatterCounters",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, triggerFs))
                .TakingActionFrom("Stop");

            builder.From("MegaWin")
                .BuildTransitionTo<ConditionalResponseTransition<TResponse>>("ScatterCounters",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, triggerFs))
                .TakingActionFrom("Stop");
            
            builder.From("SuperWin")
                .BuildTransitionTo<ConditionalResponseTransition<TResponse>>("ScatterCounters",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, triggerFs))
                .TakingActionFrom("Stop");

            // ScatterCounters has a single outgoing transition here, passed no extra condition, so
            // any gating into Scatter rests inside StopToScatter.
            builder.From("ScatterCounters")
                .MakeTransitionTo<StopToScatter<TResponse>>("Scatter",
                    t => new StopToScatter<TResponse>(t, ResponseHolder));
        }
    }
}
