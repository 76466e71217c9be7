using System.Collections.Generic;
using Monosyne.Fsm;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.RespinsSlot.ExtraWin
{
    /// <summary>
    /// Adds the big, mega and super win celebrations after a re-spin round: from the end of re-spins
    /// to the celebration that matches the round's win type. It adds no states of its own; the
    /// re-spins and extra-win behaviors bring the states it links.
    /// </summary>
    public class ReSpinExtraWinStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        public override StateMachineBehavior BehaviorType => StateMachineBehavior.ReSpinsExtraWin;

        public ReSpinExtraWinStateMachineBehavior(ResponseHolder<TResponse> responseHolder) : base(responseHolder)
        {
        }

        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.ReSpins;
            yield return StateMachineBehavior.ExtraWin;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            var respinCondition = new IsReSpins<TResponse>();

            builder.From("EndOfRespins")
                .MakeTransitionTo<EndRespinsToExtraWinTransition<TResponse>>("BigWin",
                    t => new EndRespinsToExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsBigWin, respinCondition))
                .MakeTransitionTo<EndRespinsToExtraWinTransition<TResponse>>("MegaWin",
                    t => new EndRespinsToExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsMegaWin, respinCondition))
                .MakeTransitionTo<EndRespinsToExtraWinTransition<TResponse>>("SuperWin",
                    t => new EndRespinsToExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsSuperWin, respinCondition));
        }
    }
}
