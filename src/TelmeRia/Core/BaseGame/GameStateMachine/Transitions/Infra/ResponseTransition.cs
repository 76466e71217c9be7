using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra
{
    /// <summary>
    /// A transition taken on a response event of its response type when ResponseEventTest accepts
    /// the response. Both responses are read from the shared holder at the moment of use.
    /// </summary>
    public abstract class ResponseTransition<TResponse> : TransitionBase, IResponseTransition<TResponse> where TResponse : SpinResponse
    {
        private readonly ResponseHolder<TResponse> _responseHolder;

        public TResponse CurrentResponse => _responseHolder.CurrentResponse;
        public TResponse PreviousResponse => _responseHolder.PreviousResponse;

        protected ResponseTransition(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState)
        {
            _responseHolder = responseHolder;
        }

        public override bool EventTest(Event e)
        {
            return e is ResponseEvent<TResponse> re && ResponseEventTest(re);
        }

        protected abstract bool ResponseEventTest(ResponseEvent<TResponse> re);
    }
}
