/*
 * Adds three respin transitions to the base-game state machine: from InitGame and from Scatter to
 * RespinsRecovery, and from Stop to Respins. Each transition is built by its factory lambda with
 * this behavior's ResponseHolder, so the transition classes read the same responses the behavior
 * was created with. No states are added here.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot178.Scatter.Transition;
using TelmeRia.Slot.Slot.Slot252.Transitions;
using Monosyne.Fsm;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot262.GameStateMachine;

/// <summary>
/// Base-game behavior that builds on the Regular and ReSpins behaviors and adds respin routes to
/// them.
/// </summary>
public class Slot262GameStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse> where TResponse : SpinResponse
{
    public override StateMachineBehavior BehaviorType => StateMachineBehavior.BaseGame;

    public Slot262GameStateMachineBehavior(ResponseHolder<TResponse> responseHolder) : base(responseHolder)
    {
    }

    /// <summary>
    /// Yields Regular, then ReSpins, as the behaviors this one depends on.
    /// </summary>
    protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
    {
        yield return StateMachineBehavior.Regular;
        yield return StateMachineBehavior.ReSpins;
    }

    /// <summary>
    /// Left empty; the transitions below name their target states only by string.
    /// </summary>
    protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
    { }

    protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
    {
        // Reuses Slot252's transition from initial load into respin recovery.
        builder.From("InitGame")
            .MakeTransitionTo<Slot252InitToRespinsRecoveryTransition<TResponse>>("RespinsRecovery", t => new Slot252InitToRespinsRecoveryTransition<TResponse>(t, ResponseHolder));

        // Reuses Slot252's retrigger transition from Stop back into Respins.
        builder.From("Stop")
            .MakeTransitionTo<Slot252StopToRespinsRetriggerTransition<TResponse>>("Respins", t => new Slot252StopToRespinsRetriggerTransition<TResponse>(t, ResponseHolder));

        // Reuses Slot178's transition from Scatter into respin recovery.
        builder.From("Scatter")
            .MakeTransitionTo<Slot178ScatterToRespinsRecovery<TResponse>>("RespinsRecovery", t => new Slot178ScatterToRespinsRecovery<TResponse>(t, ResponseHolder));
    }
}
