using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot112.Transitions;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot112
{
    /// <summary>
    /// Slot112's re-spin machine with a SilentRespin state: from Stop, InitGame or Scatter a response that asks
    /// for further evaluation leads there (Slot112SilentReSpinComponent then asks the server and posts its
    /// answer), and the answer that asks for none leads back to Stop. The silent exits come before the others
    /// of their states.
    /// </summary>
    internal class Slot112GameStateMachine<TResponse> : RespinsStateMachine<TResponse> where TResponse : SpinResponse
    {
        public Slot112GameStateMachine(IFramePulse pulse, ISpinRequestor<TResponse> spinRequestor) : base(pulse, spinRequestor)
        {
        }

        public ResponseState<TResponse> SilentRespin { get; private set; }

        public StopToSilentRespin<TResponse> StopToSilentRespin { get; private set; }

        public InitToSilentRespin<TResponse> InitToSilentRespin { get; private set; }

        public ScatterToSilentRespin<TResponse> ScatterToSilentRespin { get; private set; }

        public SilentRespinToStop<TResponse> SilentRespinToStop { get; private set; }

        protected override void CreateStates()
        {
            base.CreateStates();
            SilentRespin = CreateState(nameof(SilentRespin));
        }

        protected override void CreateTransitions()
        {
            StopToSilentRespin = new StopToSilentRespin<TResponse>(SilentRespin, ResponseHolder);
            _stop.AddTransition(StopToSilentRespin);
            InitToSilentRespin = new InitToSilentRespin<TResponse>(SilentRespin, ResponseHolder);
            _initGame.AddTransition(InitToSilentRespin);
            ScatterToSilentRespin = new ScatterToSilentRespin<TResponse>(SilentRespin, ResponseHolder);
            _scatter.AddTransition(ScatterToSilentRespin);
            SilentRespinToStop = new SilentRespinToStop<TResponse>(_stop, ResponseHolder);
            SilentRespin.AddTransition(SilentRespinToStop);

            base.CreateTransitions();
        }

        /// <summary>
        /// The response of a silent re-spin becomes the current one and is tested by the exits of the state the
        /// machine is in; a cancelled request (null) posts nothing.
        /// </summary>
        public void PostResponseEvent(TResponse response)
        {
            if (response == null)
            {
                return;
            }

            ResponseHolder.SetResponse(response);
            PostEvent(new ResponseEvent<TResponse>(response));
        }
    }
}
