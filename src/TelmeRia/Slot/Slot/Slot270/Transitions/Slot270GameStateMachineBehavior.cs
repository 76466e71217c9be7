/*
 * Adds the slot-specific part of the game state machine on top of the Regular and ExtraWin
 * behaviors. After Stop, the machine always passes through StickIcons and then WinLinesAction.
 * Each of these sends the current response as an event when it is entered. From WinLinesAction the
 * registered transition classes choose between FreeSpin, EndOfFreeSpins, Scatter, RegularSpin,
 * BigWin and MegaWin. Idle may also lead straight into FreeSpin.
 */
namespace TelmeRia.Slot.Slot.Slot270.Transitions
{
    using TelmeRia.Core;
    using TelmeRia.Core.BaseGame.GameStateMachine;
    using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
    using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
    using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
    using TelmeRia.Core.BaseGame.GenericStateMachine;
    using TelmeRia.Core.Conditions;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Core.BaseGame.GameStateMachine.Events;
    using Monosyne.Fsm;
    using System.Collections.Generic;

    public class Slot270GameStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        public Slot270GameStateMachineBehavior(ResponseHolder<TResponse> responseHolder) : base(responseHolder)
        {
        }

        public override StateMachineBehavior BehaviorType { get; } = StateMachineBehavior.Slot;

        /// <summary>
        /// Declares the behaviors whose states this one builds on.
        /// </summary>
        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ExtraWin;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            // On entry, sends the current response to the machine, so the response transitions
            // leaving these states have an event to act on.
            builder.AddResponseState("StickIcons")
                .SubscribeOnEntered(() => stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)));

            builder.AddResponseState("WinLinesAction")
                .SubscribeOnEntered(() => stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)));
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // The inverse of IsFreeSpins, so the big-win and mega-win transitions are limited to
            // regular spins.
            var regularSpinCondition = new IsFreeSpins<TResponse>().GetInverted<TResponse, TResponse>();

            // Lets Idle enter free spins through BeginFreeSpinToFreeSpin.
            builder.From("Idle")
                   .MakeTransitionTo<BeginFreeSpinToFreeSpin<TResponse>>("FreeSpin",
                                                                         t => new BeginFreeSpinToFreeSpin<TResponse>(t, ResponseHolder));

            // The condition always returns true, so after Stop the machine always goes to
            // StickIcons, and from there to WinLinesAction.
            builder.From("Stop")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("StickIcons",
                    t => new ConditionalResponseTransition<TResponse>(t,
                        ResponseHolder,
                        new ResponseFuncCondition<TResponse>((c, p) => true)));

            builder.From("StickIcons")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("WinLinesAction",
                    t => new ConditionalResponseTransition<TResponse>(t,
                        ResponseHolder,
                        new ResponseFuncCondition<TResponse>((c, p) => true)));

            // No condition is given here, so the choice among these four targets rests on the
            // checks inside each transition class.
            builder
                .From("WinLinesAction")
                .MakeTransitionTo<StopToFreeSpin<TResponse>>("FreeSpin",
                    t => new StopToFreeSpin<TResponse>(t, ResponseHolder))

                .MakeTransitionTo<StopToEndFreeSpin<TResponse>>("EndOfFreeSpins",
                    t => new StopToEndFreeSpin<TResponse>(t, ResponseHolder))

                .MakeTransitionTo<StopToScatter<TResponse>>("Scatter",
                    t => new StopToScatter<TResponse>(t, ResponseHolder))

                .MakeTransitionTo<StopToRegularSpin<TResponse>>("RegularSpin",
                    t => new StopToRegularSpin<TResponse>(t, ResponseHolder));

            // Added in a separate From block. Each target pairs an ExtraWinHelper win check with
            // the regular-spin condition.
            builder
                .From("WinLinesAction")
                .MakeTransitionTo<StopToExtraWin<TResponse>>("BigWin",
                                                             t => new StopToExtraWin<TResponse>(t,
                                                                                                ResponseHolder,
                                                                                                ExtraWinHelper.IsBigWin,
                                                                                                regularSpinCondition))
                .MakeTransitionTo<StopToExtraWin<TResponse>>("MegaWin",
                                                             t => new StopToExtraWin<TResponse>(t,
                                                                                                ResponseHolder,
                                                                                                ExtraWinHelper.IsMegaWin,
                                                                                                regularSpinCondition));
        }
    }
}
