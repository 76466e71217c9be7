/*
 * Adds win-tier transitions to the game state machine at two points. From EndOfRespins, a Big,
 * Mega or Super win state is entered when ExtraWinHelper's threshold for that tier and
 * freeSpinCondition both hold. Each tier then leads on to FreeSpin, to Idle under isReSpinsEnd, or
 * to Scatter. From Stop, a tier is entered when its threshold holds and re-spins start. From that
 * tier, a transition to BeginRespins borrows the action of the Stop state. All conditions read the
 * shared ResponseHolder.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.RespinsSlot.Transitions;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot287.ReSpins {
    /// <summary>
    /// Adds big, mega and super win steps around re-spins; needs the regular, re-spin and extra-win
    /// behaviours to be present.
    /// </summary>
    public class Slot287ReSpinExtraWinBehavior<TResponse> : StateMachineBehaviorBase<TResponse> where TResponse : SpinResponse  {
        public override StateMachineBehavior BehaviorType => StateMachineBehavior.ReSpinExtraWin;

        public Slot287ReSpinExtraWinBehavior(ResponseHolder<TResponse> responseHolder) : base(responseHolder) { }

        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior() {
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ReSpins;
            yield return StateMachineBehavior.ExtraWin;
        }

        /// <summary>
        /// Adds no states. The transitions below only link states that are referenced by name.
        /// </summary>
        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm) { }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder) {
            // Joins the re-spins-ended check with the inverted free-spins-ended check. The first
            // argument sets how CompositeResponseCondition combines them.
            var freeSpinCondition = new CompositeResponseCondition<TResponse>(false, 
                new IsReSpinsEnd<TResponse>(), 
                new IsFreeSpinsEnd<TResponse>().GetInverted());

            // Despite its name, this condition joins the free-spins-ended check with the inverted
            // scatter check. It gates the move from a win tier to Idle.
            var isReSpinsEnd = new CompositeResponseCondition<TResponse>(false, 
                new IsFreeSpinsEnd<TResponse>(), 
                new IsScatter<TResponse>().GetInverted());
            
            // Shared by all three Stop transitions, so each tier fires only on a spin that starts
            // re-spins.
            var respinStartCondition = new IsReSpinsStart<TResponse>();
            
            // Each tier pairs its own ExtraWinHelper threshold with the same freeSpinCondition.
            builder.From("EndOfRespins")
                .MakeTransitionTo<EndRespinsToExtraWinTransition<TResponse>>(
                    "BigWin", t => new EndRespinsToExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsBigWin, freeSpinCondition))
                .MakeTransitionTo<EndRespinsToExtraWinTransition<TResponse>>(
                    "MegaWin", t => new EndRespinsToExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsMegaWin, freeSpinCondition))
                .MakeTransitionTo<EndRespinsToExtraWinTransition<TResponse>>(
                    "SuperWin", t => new EndRespinsToExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsSuperWin, freeSpinCondition));
            
            // After the Big win shows at re-spins end, the game moves on to free spins, to idle or
            // to scatter.
            builder.From("BigWin")
                .MakeTransitionTo<EndRespinsToFreeSpin<TResponse>>("FreeSpin", t => new EndRespinsToFreeSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("Idle", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isReSpinsEnd))
                .MakeTransitionTo<EndRespinsToScatter<TResponse>>("Scatter", t => new EndRespinsToScatter<TResponse>(t, ResponseHolder));
            
            builder.From("MegaWin")
                .MakeTransitionTo<EndRespinsToFreeSpin<TResponse>>("FreeSpin", t => new EndRespinsToFreeSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("Idle", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isReSpinsEnd))
                .MakeTransitionTo<EndRespinsToScatter<TResponse>>("Scatter", t => new EndRespinsToScatter<TResponse>(t, ResponseHolder));
            
            builder.From("SuperWin")
                .MakeTransitionTo<EndRespinsToFreeSpin<TResponse>>("FreeSpin", t => new EndRespinsToFreeSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("Idle", t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isReSpinsEnd))
                .MakeTransitionTo<EndRespinsToScatter<TResponse>>("Scatter", t => new EndRespinsToScatter<TResponse>(t, ResponseHolder));
            
            // Celebrates a big, mega or super win on the spin that triggers re-spins, before they
            // begin.
            builder.From("Stop")
                .MakeTransitionTo<StopToBeginReSpinsExtraWin<TResponse>>(
                    "BigWin", t => new StopToBeginReSpinsExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsBigWin, respinStartCondition))
                .MakeTransitionTo<StopToBeginReSpinsExtraWin<TResponse>>(
                    "MegaWin", t => new StopToBeginReSpinsExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsMegaWin, respinStartCondition))
                .MakeTransitionTo<StopToBeginReSpinsExtraWin<TResponse>>(
                    "SuperWin", t => new StopToBeginReSpinsExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsSuperWin, respinStartCondition));
            
            // TakingActionFrom("Stop") reuses the Stop state's action, so re-spins begin after the
            // win tier as they would straight from Stop.
            builder.From("BigWin")
                .BuildTransitionTo<StopToBeginRespins<TResponse>>("BeginRespins", t => new StopToBeginRespins<TResponse>(t, ResponseHolder))
                .TakingActionFrom("Stop");
            
            builder.From("MegaWin")
                .BuildTransitionTo<StopToBeginRespins<TResponse>>("BeginRespins", t => new StopToBeginRespins<TResponse>(t, ResponseHolder))
                .TakingActionFrom("Stop");
            
            builder.From("SuperWin")
                .BuildTransitionTo<StopToBeginRespins<TResponse>>("BeginRespins", t => new StopToBeginRespins<TResponse>(t, ResponseHolder))
                .TakingActionFrom("Stop");
        }
    }
}
