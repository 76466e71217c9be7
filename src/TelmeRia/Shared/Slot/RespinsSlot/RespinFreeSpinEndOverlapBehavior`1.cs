using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Shared.Slot.RespinsSlot
{
    /// <summary>
    /// For a generic game state machine with re-spins where the end of the free spins falls in with
    /// re-spins: the response that ends the free spins and ends or begins re-spins takes the re-spin exit
    /// of Stop first (the end of the re-spins then leads on to EndOfFreeSpins), and the end of the free
    /// spins with re-spins left goes to their recovery before Idle.
    /// </summary>
    public class RespinFreeSpinEndOverlapBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        public override StateMachineBehavior BehaviorType => StateMachineBehavior.ReSpinsFreeSpinEndOverlap;

        public RespinFreeSpinEndOverlapBehavior(ResponseHolder<TResponse> responseHolder) : base(responseHolder)
        {
        }

        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.ReSpins;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            builder.From("Stop").RefreshTransitionTo<StopToEndFreeSpin<TResponse>>("EndOfFreeSpins");
            builder.From("EndOfFreeSpins").RefreshTransitionTo<EndFreeSpinToIdle<TResponse>>("Idle");
        }
    }
}
