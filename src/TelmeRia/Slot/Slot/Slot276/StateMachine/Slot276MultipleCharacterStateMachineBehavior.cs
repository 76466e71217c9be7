/*
 * Adds two transitions, from BigWin and from MegaWin back to FreeSpin, each guarded by the
 * StopToFreeSpin check on the held response. It adds no states. Together with the character
 * behavior's win exits, this lets a big or mega win return to the free-spin flow.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;
using System.Collections.Generic;
using SlotState = TelmeRia.Core.BaseGame.GameStateMachineStates;

namespace TelmeRia.Slot.Slot.Slot276.StateMachine
{
    public class Slot276MultipleCharacterStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse> where TResponse : SpinResponse
    {
        public Slot276MultipleCharacterStateMachineBehavior(ResponseHolder<TResponse> responseHolder) : base(responseHolder)
        {
        }
        public override StateMachineBehavior BehaviorType => StateMachineBehavior.Custom;

        /// <summary>
        /// 해당 Behavior 에 필요한 다른 Behavior 나열
        /// </summary>
        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ExtraWin;
        }

        /// <summary>
        /// No states are configured, because BigWin, MegaWin and FreeSpin, the three states linked
        /// below, are not created in this class.
        /// </summary>
        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // These are built with MakeTransitionTo and no TakingActionFrom, unlike the character
            // behavior's Stop exits, so no action is borrowed from another transition.
            builder.From(nameof(SlotState.BigWin))
                .MakeTransitionTo<StopToFreeSpin<TResponse>>(nameof(SlotState.FreeSpin), t => new StopToFreeSpin<TResponse>(t, ResponseHolder));

            builder.From(nameof(SlotState.MegaWin))
                .MakeTransitionTo<StopToFreeSpin<TResponse>>(nameof(SlotState.FreeSpin), t => new StopToFreeSpin<TResponse>(t, ResponseHolder));
        }
    }
}
