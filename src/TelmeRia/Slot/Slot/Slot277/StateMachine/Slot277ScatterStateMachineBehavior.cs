/*
 * Adds eight scatter response states to a slot's state machine and wires them up with conditional
 * transitions. Each state can be entered from the initial, bonus and bonus-recovery states, and
 * each leads onward to the free-spins start. A state is entered only when the held spin response
 * meets the shared IsScatter condition and one free-spins-kind condition, both looked up by name
 * from the condition provider. Entering any of these states sends a response event through the
 * machine passed to ConfigureStates. GetRequiredBehavior ties this behaviour to the regular
 * behaviour.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot277.StateMachine
{
    /// <summary>
    /// The class is generic over the spin response type, so the conditions and transitions built
    /// here all work on the same TResponse that the response holder carries.
    /// </summary>
    public class Slot277ScatterStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        /// <summary>
        /// Supplies the named conditions. It is read only in ConfigureTransitions, and each
        /// condition is fetched once there, then shared by every transition that uses it.
        /// </summary>
        private readonly IConditionProvider _conditionProvider;

        /// <summary>
        /// The response holder goes to the base class, which exposes it as ResponseHolder; every
        /// conditional transition below checks its condition against the response that holder
        /// carries.
        /// </summary>
        public Slot277ScatterStateMachineBehavior(ResponseHolder<TResponse> responseHolder, IConditionProvider conditionProvider)
            : base(responseHolder)
        {
            _conditionProvider = conditionProvider;
        }

        /// <summary>
        /// Identifies this behaviour as the scatter trigger, in the same way Regular is named as a
        /// requirement in GetRequiredBehavior.
        /// </summary>
        public override StateMachineBehavior BehaviorType => StateMachineBehavior.ScatterTrigger;

        /// <summary>
        /// The scatter transitions are only added after the regular behaviour, which builds the
        /// states they lead from and to.
        /// </summary>
        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
        }

        /// <summary>
        /// Creates the eight scatter states. Each lambda captures stm, so entering a state sends
        /// its response event to the machine passed in here rather than to one stored on the
        /// instance.
        /// </summary>
        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            // These state names must match, character for character, the strings used as targets
            // and sources in ConfigureTransitions, because the two are tied together only by name.
            builder.AddResponseState("SuperWinsScatter").SubscribeOnEntered(() => SendResponseEvent(stm));
            builder.AddResponseState("SuperBoxesScatter").SubscribeOnEntered(() => SendResponseEvent(stm));
            builder.AddResponseState("SuperWildsScatter").SubscribeOnEntered(() => SendResponseEvent(stm));
            builder.AddResponseState("SuperSpinsScatter").SubscribeOnEntered(() => SendResponseEvent(stm));
            builder.AddResponseState("WinsScatter").SubscribeOnEntered(() => SendResponseEvent(stm));
            builder.AddResponseState("WildsScatter").SubscribeOnEntered(() => SendResponseEvent(stm));
            builder.AddResponseState("BoxesScatter").SubscribeOnEntered(() => SendResponseEvent(stm));
            builder.AddResponseState("SpinsScatter").SubscribeOnEntered(() => SendResponseEvent(stm));
        }

        /// <summary>
        /// Builds the entry and exit transitions for every scatter state. No new conditions are
        /// created per transition; the eight combined conditions are fetched and combined once,
        /// then reused.
        /// </summary>
        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // The general scatter check is combined with each kind-specific check below, so no
            // scatter state can be entered without it.
            IResponseCondition<TResponse> isScatter = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsScatter");
            // Example: a response that passes both IsWinsFreeSpins and IsScatter satisfies
            // isWinsScatter. If it passes IsWinsFreeSpins but fails IsScatter, the And fails, and
            // no transition using this condition is taken.
            ICondition<TResponse, TResponse> isWinsScatter = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsWinsFreeSpins").And(isScatter);
            ICondition<TResponse, TResponse> isWildsScatter = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsWildsFreeSpins").And(isScatter);
            ICondition<TResponse, TResponse> isBoxesScatter = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsBoxesFreeSpins").And(isScatter);
            ICondition<TResponse, TResponse> isSpinsScatter = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsSpinsFreeSpins").And(isScatter);
            // The super variants use their own named conditions. Nothing here makes the eight
            // combinations mutually exclusive; that depends entirely on what the provider returns
            // for each name.
            ICondition<TResponse, TResponse> isSuperWinsScatter = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsSuperWinsFreeSpins").And(isScatter);
            ICondition<TResponse, TResponse> isSuperWildsScatter = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsSuperWildsFreeSpins").And(isScatter);
            ICondition<TResponse, TResponse> isSuperBoxesScatter = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsSuperBoxesFreeSpins").And(isScatter);
            ICondition<TResponse, TResponse> isSuperSpinsScatter = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsSuperSpinsFreeSpins").And(isScatter);

            // MakeTransitionTo calls chain on the same source, adding eight transitions out of
            // InitGame. Each factory lambda receives t and wraps it in a
            // ConditionalResponseTransition bound to ResponseHolder and one combined condition.
            builder.From("InitGame").MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                "WinsScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isWinsScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "WildsScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isWildsScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "BoxesScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isBoxesScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "SpinsScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSpinsScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "SuperWinsScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSuperWinsScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "SuperWildsScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSuperWildsScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "SuperBoxesScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSuperBoxesScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "SuperSpinsScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSuperSpinsScatter));

            // Bonus gets the same eight targets with the same conditions as InitGame, so a scatter
            // response leads to the same state whichever of these sources the machine is in.
            builder.From("Bonus").MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                "WinsScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isWinsScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "WildsScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isWildsScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "BoxesScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isBoxesScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "SpinsScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSpinsScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "SuperWinsScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSuperWinsScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "SuperWildsScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSuperWildsScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "SuperBoxesScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSuperBoxesScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "SuperSpinsScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSuperSpinsScatter));

            // BonusRecovery repeats the set once more. Adding a new scatter kind means adding a
            // state in ConfigureStates, an entry in each of these three chains and an exit
            // transition below.
            builder.From("BonusRecovery").MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                "WinsScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isWinsScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "WildsScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isWildsScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "BoxesScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isBoxesScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "SpinsScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSpinsScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "SuperWinsScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSuperWinsScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "SuperWildsScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSuperWildsScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "SuperBoxesScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSuperBoxesScatter)).MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                            "SuperSpinsScatter", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSuperSpinsScatter));

            // The exit reuses the condition that admitted the state, so the machine moves on to
            // BeginFreeSpins only while the held response still satisfies it.
            builder.From("WinsScatter")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("BeginFreeSpins", 
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isWinsScatter));

            builder.From("WildsScatter").MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                "BeginFreeSpins", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isWildsScatter));

            builder.From("BoxesScatter").MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                "BeginFreeSpins", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isBoxesScatter));

            builder.From("SpinsScatter").MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                "BeginFreeSpins", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSpinsScatter));

            builder.From("SuperWinsScatter").MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                "BeginFreeSpins", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSuperWinsScatter));

            builder.From("SuperWildsScatter").MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                "BeginFreeSpins", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSuperWildsScatter));

            builder.From("SuperBoxesScatter").MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                "BeginFreeSpins", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSuperBoxesScatter));

            // BeginFreeSpins is not among the states added in ConfigureStates. Every scatter
            // state, plain or super, funnels into that single target.
            builder.From("SuperSpinsScatter").MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                "BeginFreeSpins", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSuperSpinsScatter));
        }
    }
}
