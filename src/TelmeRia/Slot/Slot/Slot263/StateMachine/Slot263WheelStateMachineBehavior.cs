/*
 * Adds a wheel step to a spin-response state machine, placed after the stop state. ConfigureStates
 * registers the state, and ConfigureTransitions links Stop to it under a condition built from the
 * injected provider. From the wheel state it links onward to end-of-free-spins, regular spin, free
 * spin, scatter, big win and mega win states. The shared ResponseHolder is passed to every
 * transition.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot263.Wheel;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot263.StateMachine
{
    /// <summary>
    /// Adds a "Wheel" state after "Stop", entered only while the wheel feature is active. From
    /// there it continues to the same exits a normal stop would take. It requires the regular and
    /// extra-win behaviors, whose states it links to.
    /// </summary>
    public class Slot263WheelStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        /// <summary>
        /// nameof gives the constant the value "Wheel", so the registered state name and every
        /// transition that names it always match.
        /// </summary>
        private const string Wheel = nameof(Wheel);
        /// <summary>
        /// Stored at construction and read only in ConfigureTransitions, where it feeds the
        /// Stop-to-Wheel condition.
        /// </summary>
        private readonly ISlot263WheelDataProvider _provider;
        public override StateMachineBehavior BehaviorType => StateMachineBehavior.FreeSpin;

        public Slot263WheelStateMachineBehavior(ResponseHolder<TResponse> responseHolder,
            ISlot263WheelDataProvider provider)
            : base(responseHolder)
        {
            _provider = provider;
        }

        /// <summary>
        /// Lazily yields both behaviors; the transitions below name states such as BigWin and
        /// RegularSpin that this class does not register itself.
        /// </summary>
        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ExtraWin;
        }

        protected override void ConfigureStates(
            IStateMachineBehaviorBuilder builder,
            ExclusiveState stm)
        {
            // Registered as a response state under the same constant the transitions use as source
            // and target.
            builder.AddResponseState(Wheel);
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // Whether Stop moves to Wheel depends on the data of the provider passed to the
            // constructor.
            var wheelFeatureCondition = new Slot263FeatureSpinCondition<TResponse>(_provider);

            // Big and mega win screens after the wheel are limited to regular spins, meaning
            // neither free spins nor re-spins.
            var regularSpinCondition = new IsRegularSpin<TResponse>(new IsFreeSpins<TResponse>(), new IsReSpins<TResponse>());

            builder.From("Stop")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>(Wheel, t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, wheelFeatureCondition));

            // nameof turns these into plain strings, such as "RegularSpin" and "BigWin", so each
            // target must equal a state name exactly; literal targets like "Scatter" are not
            // checked when this compiles.
            builder.From(Wheel)
                .MakeTransitionTo<StopToEndFreeSpin<TResponse>>("EndOfFreeSpins", t => new StopToEndFreeSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToRegularSpin<TResponse>>(nameof(StateMachineBehavior.RegularSpin), t => new StopToRegularSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToFreeSpin<TResponse>>("FreeSpin", t => new StopToFreeSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToScatter<TResponse>>("Scatter", t => new StopToScatter<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToExtraWin<TResponse>>(nameof(ExtraWinType.BigWin), t => new StopToExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsBigWin, regularSpinCondition))
                .MakeTransitionTo<StopToExtraWin<TResponse>>(nameof(ExtraWinType.MegaWin), t => new StopToExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsMegaWin, regularSpinCondition));
        }
    }
}
