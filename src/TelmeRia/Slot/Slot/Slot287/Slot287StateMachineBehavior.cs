/*
 * Adds respin handling to the slot's game state machine. It declares the ExtraWin and ReSpins
 * behaviours as prerequisites. It hooks four named states so that entering any of them sends the
 * current spin response back into the machine as an event. No transitions are added here.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot287;
public class Slot287StateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse> where TResponse : SpinResponse
{
    public override StateMachineBehavior BehaviorType => StateMachineBehavior.Slot287;

    public Slot287StateMachineBehavior(ResponseHolder<TResponse> responseHolder)
        : base(responseHolder)
    {
    }

    protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
    {
        yield return StateMachineBehavior.ExtraWin;
        yield return StateMachineBehavior.ReSpins;
    }

    protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
    {
        // Each handler reads CurrentResponse when the state is entered, not when ConfigureStates
        // runs, so the event carries whichever response the holder has at that moment.
        builder.OnState("BigWin").SubscribeOnEntered(delegate
        {
            stm.SendEvent(new ResponseEvent<TResponse>(base.ResponseHolder.CurrentResponse));
        });
        builder.OnState("MegaWin").SubscribeOnEntered(delegate
        {
            stm.SendEvent(new ResponseEvent<TResponse>(base.ResponseHolder.CurrentResponse));
        });
        builder.OnState("SuperWin").SubscribeOnEntered(delegate
        {
            stm.SendEvent(new ResponseEvent<TResponse>(base.ResponseHolder.CurrentResponse));
        });
        builder.OnState("EndOfRespins").SubscribeOnEntered(delegate
        {
            stm.SendEvent(new ResponseEvent<TResponse>(base.ResponseHolder.CurrentResponse));
        });
    }

    /// <summary>
    /// Left empty, so this behaviour adds only state entry handlers.
    /// </summary>
    protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
    {
    }
}
