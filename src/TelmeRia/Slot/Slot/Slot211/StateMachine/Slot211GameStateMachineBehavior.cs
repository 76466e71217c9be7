/*
 * Behavior registered under the EndOfMultiplierFreeSpins type. It adds no states and contributes
 * one transition, from EndOfFreeSpins to Bonus, which tests the behavior's response holder.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot211.Animations;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot211.StateMachine
{
    /// <summary>
    /// Adds the end of free spins to bonus transition; it needs the regular (free spin) and extra-win (big/mega
    /// win) behaviours to be present first.
    /// </summary>
    public class Slot211GameStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        public override StateMachineBehavior BehaviorType { get; } = StateMachineBehavior.EndOfMultiplierFreeSpins;

        public Slot211GameStateMachineBehavior(ResponseHolder<TResponse> responseHolder) : base(responseHolder)
        {
        }

        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ExtraWin;
        }

        /// <summary>
        /// No states are added; both states named in the transition come from the required
        /// behaviors.
        /// </summary>
        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // The factory receives the target state and the behavior's ResponseHolder. The
            // transition passes only when the response's bonus flag is set, which the multiplier
            // component restores once free spins end.
            builder.From("EndOfFreeSpins").MakeTransitionTo<EndFreeSpinToBonus<TResponse>>("Bonus", t => new EndFreeSpinToBonus<TResponse>(t, ResponseHolder));
        }
    }
}
