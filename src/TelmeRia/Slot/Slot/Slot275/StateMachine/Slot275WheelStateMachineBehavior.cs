/*
 * Adds Jackpot, WildWinLine and ExtraWinLine states for the wheel game on top of the regular and
 * extra-win behaviors. On entry, each added state, as well as the existing Scatter and
 * EndOfFreeSpins states, sends the machine a ResponseEvent carrying the current response. From
 * Stop, conditional transitions branch to WildWinLine, ExtraWinLine or Jackpot. Each of those
 * states then leads on to free-spin, scatter or end-of-free-spins states, and ExtraWinLine can
 * also reach RegularSpin, BigWin and MegaWin. Both Jackpot and ExtraWinLine can pass on to the
 * line states.
 */
namespace TelmeRia.Slot.Slot.Slot275.StateMachine;

using System.Collections.Generic;
using Core;
using Core.BaseGame.GameStateMachine;
using Core.BaseGame.GameStateMachine.Events;
using Core.BaseGame.GameStateMachine.Transitions;
using Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using Core.BaseGame.GameStateMachine.Transitions.Infra;
using Core.BaseGame.GenericStateMachine;
using Core.Conditions;
using Core.ReelNetAPI;
using Slot275.Config;
using Slot275.ExtraWinLine;
using Slot275.Jackpot;
using Monosyne.Fsm;
using StateMachineBehavior = Core.BaseGame.GenericStateMachine.StateMachineBehavior;

public class Slot275WheelStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
    where TResponse : SpinResponse
{
    private readonly Slot275IconsConfig _config;

    public override StateMachineBehavior BehaviorType => StateMachineBehavior.WheelGame;

    public Slot275WheelStateMachineBehavior(
        ResponseHolder<TResponse> responseHolder,
        Slot275IconsConfig config) : base(responseHolder)
    {
        _config = config;
    }

    /// <summary>
    /// The transitions below start from states such as "Stop", "Scatter" and "FreeSpin", so the
    /// regular and extra-win behaviors are declared as required.
    /// </summary>
    protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
    {
        yield return StateMachineBehavior.Regular;
        yield return StateMachineBehavior.ExtraWin;
    }
    
    protected override void ConfigureStates(
        IStateMachineBehaviorBuilder builder, ExclusiveState stm)
    {
        // The lambda reads ResponseHolder.CurrentResponse when the state is entered, not when it
        // is configured, so each entry sends the response current at that moment.
        builder.AddResponseState("Jackpot")
            .SubscribeOnEntered(() => stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)));

        builder.AddResponseState("WildWinLine")
            .SubscribeOnEntered(() => stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)));

        builder.AddResponseState("ExtraWinLine")
            .SubscribeOnEntered(() => stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)));

        // Scatter and EndOfFreeSpins are not added here. OnState only attaches the same entry
        // handler to those existing states.
        builder.OnState("Scatter")
            .SubscribeOnEntered(() => stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)));

        builder.OnState("EndOfFreeSpins")
            .SubscribeOnEntered(() => stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)));

    }

    protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
    {
        // Used only by the BigWin and MegaWin transitions out of ExtraWinLine.
        var regularSpinCondition = new IsRegularSpin<TResponse>(
            new IsFreeSpins<TResponse>(), new IsReSpins<TResponse>());
        // Each condition is built once and shared by every transition that uses it, including the
        // ones out of Jackpot and ExtraWinLine.
        var extraLineCondition = new Slot275ExtraWinLineCondition<TResponse>(_config);
        var wildLineCondition = new Slot275WildWinLineCondition<TResponse>(_config);
        var jackpotCondition = new Slot275JackpotCondition<TResponse>(_config);

        // Stop gains three conditional exits, declared in separate From calls: WildWinLine here,
        // then ExtraWinLine and Jackpot below.
        builder.From("Stop")
            .MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                "WildWinLine",
                t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, wildLineCondition));

        // WildWinLine is given only two exits here: FreeSpin and Scatter.
        builder.From("WildWinLine")
            .MakeTransitionTo<StopToFreeSpin<TResponse>>(
                "FreeSpin",
                t => new StopToFreeSpin<TResponse>(t, ResponseHolder))
            .MakeTransitionTo<StopToScatter<TResponse>>(
                "Scatter",
                t => new StopToScatter<TResponse>(t, ResponseHolder));
        
        builder.From("Stop")
            .MakeTransitionTo(
                "ExtraWinLine", 
                t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, extraLineCondition));

        builder.From("Stop")
            .MakeTransitionTo(
                "Jackpot", 
                t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, jackpotCondition));

        // ExtraWinLine's exits are spread over three From calls. Together they cover end of free
        // spins, regular spin, free spin, scatter, big win, mega win and a follow-on wild line.
        builder.From("ExtraWinLine")
            .MakeTransitionTo<StopToEndFreeSpin<TResponse>>(
                "EndOfFreeSpins",
                t => new StopToEndFreeSpin<TResponse>(t, ResponseHolder))
            .MakeTransitionTo<StopToRegularSpin<TResponse>>(
                "RegularSpin",
                t => new StopToRegularSpin<TResponse>(t, ResponseHolder))
            .MakeTransitionTo<StopToFreeSpin<TResponse>>(
                "FreeSpin",
                t => new StopToFreeSpin<TResponse>(t, ResponseHolder))
            .MakeTransitionTo<StopToScatter<TResponse>>(
                "Scatter",
                t => new StopToScatter<TResponse>(t, ResponseHolder));
        
        // BigWin and MegaWin are checked with the ExtraWinHelper predicates combined with
        // regularSpinCondition.
        builder.From("ExtraWinLine")
            .MakeTransitionTo<StopToExtraWin<TResponse>>(
                "BigWin",
                t => new StopToExtraWin<TResponse>(
                    t, ResponseHolder, ExtraWinHelper.IsBigWin, regularSpinCondition))
            .MakeTransitionTo<StopToExtraWin<TResponse>>(
                "MegaWin",
                t => new StopToExtraWin<TResponse>(
                    t, ResponseHolder, ExtraWinHelper.IsMegaWin, regularSpinCondition));
        
        // A spin that satisfies both line conditions can move from the extra line on to the wild
        // line.
        builder.From("ExtraWinLine")
            .MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                "WildWinLine",
                t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, wildLineCondition));
        
        // Jackpot reuses the wild and extra line conditions, so after the jackpot a spin with such
        // lines can still reach those states. Jackpot has no direct exit to RegularSpin, BigWin or
        // MegaWin.
        builder.From("Jackpot")
            .MakeTransitionTo<StopToEndFreeSpin<TResponse>>(
                "EndOfFreeSpins",
                t => new StopToEndFreeSpin<TResponse>(t, ResponseHolder))
            .MakeTransitionTo<StopToFreeSpin<TResponse>>(
                "FreeSpin",
                t => new StopToFreeSpin<TResponse>(t, ResponseHolder))
            .MakeTransitionTo<StopToScatter<TResponse>>(
                "Scatter",
                t => new StopToScatter<TResponse>(t, ResponseHolder))
            .MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                "WildWinLine",
                t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, wildLineCondition))
            .MakeTransitionTo<ConditionalResponseTransition<TResponse>>(
                "ExtraWinLine",
                t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, extraLineCondition));
    }
}
