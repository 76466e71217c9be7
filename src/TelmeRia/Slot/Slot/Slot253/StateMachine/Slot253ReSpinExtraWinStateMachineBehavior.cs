/*
 * Adds a respin extra-win behavior to the game state machine. It requires the ReSpins and ExtraWin
 * behaviors and defines no states of its own. It adds three transitions out of EndOfRespins, to
 * BigWin, MegaWin and SuperWin.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.RespinsSlot.Transitions;
using System.Collections.Generic;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot253.StateMachine;

public class Slot253ReSpinExtraWinStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
    where TResponse : SpinResponse
{
    public override StateMachineBehavior BehaviorType => StateMachineBehavior.RespinExtraWin;

    public Slot253ReSpinExtraWinStateMachineBehavior(ResponseHolder<TResponse> responseHolder):base(responseHolder)
    {
    }

    protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
    {
    }

    protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
    {
        yield return StateMachineBehavior.ReSpins;
        yield return StateMachineBehavior.ExtraWin;
    }

    protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
    {
        // A single IsReSpins condition instance is shared by all three transitions.
        var respinCondition = new IsReSpins<TResponse>();
        
        // Each transition receives the response holder, its own win-size check from
        // ExtraWinHelper, and the shared respin condition. How these are combined is decided
        // inside EndRespinsToExtraWinTransition.
        builder.From("EndOfRespins")
            .MakeTransitionTo<EndRespinsToExtraWinTransition<TResponse>>("BigWin",
                t => new EndRespinsToExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsBigWin,
                    respinCondition))
            .MakeTransitionTo<EndRespinsToExtraWinTransition<TResponse>>("MegaWin",
                t => new EndRespinsToExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsMegaWin,
                    respinCondition))
            .MakeTransitionTo<EndRespinsToExtraWinTransition<TResponse>>("SuperWin",
                t => new EndRespinsToExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsSuperWin,
                    respinCondition));
    }
}
