/*
 * On entering the Scatter, EndOfFreeSpins, MegaWin or BigWin state, sends the response event
 * through the exclusive state passed to ConfigureStates. It also drops the Scatter to RegularSpin
 * transition and refreshes the Stop to ImmediatelyStop transition.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot292;

/// <summary>
/// Adds Slot292 handling on top of the Regular and ExtraWin behaviors, which must be present.
/// </summary>
public class Slot292StateMachineBehavior<TResponse> :
    StateMachineBehaviorBase<TResponse>
    where TResponse : SpinResponse
{
    public Slot292StateMachineBehavior(ResponseHolder<TResponse> responseHolder)
        : base(responseHolder)
    {
    }
    
    public override StateMachineBehavior BehaviorType => StateMachineBehavior.Slot292;
    
    
    protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
    {
        yield return StateMachineBehavior.Regular;
        yield return StateMachineBehavior.ExtraWin;
    }
    
    protected override void ConfigureStates(
        IStateMachineBehaviorBuilder builder,
        ExclusiveState stm)
    {
        // Every handler captures the same stm, so all four states send their event through one
        // exclusive state instance.
        builder.OnState("Scatter")
            .SubscribeOnEntered(() => SendResponseEvent(stm));
        
        builder.OnState("EndOfFreeSpins")
            .SubscribeOnEntered(() => SendResponseEvent(stm));
        
        builder.OnState("MegaWin")
            .SubscribeOnEntered(() => SendResponseEvent(stm));

        builder.OnState("BigWin")
            .SubscribeOnEntered(()=> SendResponseEvent(stm));
    }

    protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
    {
        // With this transition removed, Scatter no longer leads to RegularSpin through the
        // ScatterToRegularSpin transition type.
        builder.From("Scatter")
            .RemoveTransitionTo<ScatterToRegularSpin<TResponse>>("RegularSpin");

        builder.From("Stop")
            .RefreshTransitionTo<StopToImmediatelyStop<TResponse>>("ImmediatelyStop");
    }
}
