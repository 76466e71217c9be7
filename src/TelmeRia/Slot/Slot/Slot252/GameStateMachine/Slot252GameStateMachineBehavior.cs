/*
 * Adds Slot252 transitions on top of the Regular and ReSpins state-machine behaviors. It adds no
 * states of its own. It routes InitGame to respin recovery, Stop to a respin retrigger, and
 * EndOfRespins to EndOfFreeSpins when a big or mega win ends both features together.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot252.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot252.GameStateMachine
{
    public class Slot252GameStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        public override StateMachineBehavior BehaviorType => StateMachineBehavior.Slot252;

        public Slot252GameStateMachineBehavior(ResponseHolder<TResponse> responseHolder) : base(responseHolder)
        {

        }

        /// <summary>
        /// These behaviors are declared as required, because the transitions below start from
        /// states such as InitGame, Stop and EndOfRespins, which this class does not configure.
        /// </summary>
        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ReSpins;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {

        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // True only when respins have just ended (previous ReSpinCount above 0, current 0), no
            // free spins remain, free spins were played (TotalFreeSpins above 0) and the win is
            // big or mega. For example, previous ReSpinCount 2, current 0, an empty FreeSpins and
            // TotalFreeSpins 10 with a big win goes to EndOfFreeSpins. The same response with
            // previous ReSpinCount 0 does not take this transition.
            var endOfReSpinsAndFreeSpinsWithBigMegaWin = new ResponseFuncCondition<TResponse>((current, previous) =>
                current.FreeSpins.Count == 0
                && current.TotalFreeSpins > 0
                && current.ReSpinCount == 0
                && previous.ReSpinCount > 0
                && current.WinType.IsBigWinOrMegaWin());

            // The two Slot252 transition classes get the response holder, so their own checks can
            // read the current and previous responses.
            builder
                .From("InitGame")
                    .MakeTransitionTo<Slot252InitToRespinsRecoveryTransition<TResponse>>("RespinsRecovery", t => new Slot252InitToRespinsRecoveryTransition<TResponse>(t, ResponseHolder));
            builder
                .From("Stop")
                    .MakeTransitionTo<Slot252StopToRespinsRetriggerTransition<TResponse>>("Respins", t => new Slot252StopToRespinsRetriggerTransition<TResponse>(t, ResponseHolder));
            builder
                .From("EndOfRespins")
                    .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("EndOfFreeSpins", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, endOfReSpinsAndFreeSpinsWithBigMegaWin));
        }
    }
}
