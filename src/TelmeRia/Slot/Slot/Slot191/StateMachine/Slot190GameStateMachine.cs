/*
 * Extends the respins state machine with two transitions out of the Scatter state, both taken when
 * the response is a scatter with respins left. One targets _respinsRecovery and the other
 * _beginRespins. CreateTransitions adds them to Scatter after the base transitions, recovery
 * first.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
namespace TelmeRia.Slot.Slot.Slot191.StateMachine
{
    class ScatterToBeginRespins<TResponse> :
        ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public ScatterToBeginRespins(Monosyne.Fsm.AbstractState targetState,
            ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder) { }

        protected override bool ResponseEventTest(Core.BaseGame.GameStateMachine.Events.ResponseEvent<TResponse> re)
        {
            // A scatter response with ReSpinCount 5 passes; ReSpinCount 0 or a non-scatter
            // response does not.
            return re.Response.IsScatter && re.Response.ReSpinCount > 0;
        }
    }

    class ScatterToRespinsRecovery<TResponse> :
        ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public ScatterToRespinsRecovery(Monosyne.Fsm.AbstractState targetState,
            ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder) { }

        protected override bool ResponseEventTest(Core.BaseGame.GameStateMachine.Events.ResponseEvent<TResponse> re)
        {
            // Same test as ScatterToBeginRespins; only the target state supplied in
            // CreateTransitions differs.
            return re.Response.IsScatter && re.Response.ReSpinCount > 0;
        }
    }

    class Slot191GameStateMachine<TResponse> : RespinsSlot.RespinsStateMachine<TResponse>
        where TResponse : SpinResponse
    {
        public ScatterToBeginRespins<TResponse> ScatterToBeginRespins { get; private set; }
        public ScatterToRespinsRecovery<TResponse> ScatterToRespinsRecovery { get; private set; }

        public Slot191GameStateMachine(Monosyne.IFramePulse pulse, 
            ISpinRequestor<TResponse> spinRequestor)
            : base(pulse, spinRequestor) { }

        protected override void CreateTransitions()
        {
            base.CreateTransitions();

            ScatterToRespinsRecovery = new ScatterToRespinsRecovery<TResponse>(_respinsRecovery, ResponseHolder);
            // Added before ScatterToBeginRespins. Because both tests are identical, which one is
            // taken depends on how Scatter evaluates its transitions.
            Scatter.AddTransition(ScatterToRespinsRecovery);

            ScatterToBeginRespins = new ScatterToBeginRespins<TResponse>(_beginRespins, ResponseHolder);
            Scatter.AddTransition(ScatterToBeginRespins);
        }
    }
}
