/*
 * Game state machine whose only change is the init-to-scatter transition. That transition fires on
 * a restored response only when it is a scatter and not also a bonus.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot223.StateMachine
{
    internal class Slot223GameStateMachine<TResponse> : GameStateMachine<TResponse> where TResponse : SpinResponse
    {
        public Slot223GameStateMachine(IFramePulse pulse, ISpinRequestor<TResponse> spinRequestor) : base(pulse, spinRequestor) { }

        protected override InitToScatter<TResponse> CreateInitToScatterTransition()
        {
            return new Slot223InitToScatter<TResponse>(_scatter, ResponseHolder);
        }
    }

    public class Slot223InitToScatter<TResponse> : InitToScatter<TResponse> where TResponse : SpinResponse
    {
        public Slot223InitToScatter(Monosyne.Fsm.AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder) { }

        protected override bool ResponseEventTest(TelmeRia.Core.BaseGame.GameStateMachine.Events.ResponseEvent<TResponse> re)
        {
            // A response that is both scatter and bonus fails this test, so the init-to-scatter
            // transition is not taken.
            return re.Response.IsScatter && !re.Response.IsBonus;
        }
    }
}
