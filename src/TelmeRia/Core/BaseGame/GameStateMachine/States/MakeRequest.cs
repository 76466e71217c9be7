using System;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.States
{
    /// <summary>
    /// The state that asks the server for the spin. Once it is entered it sends the request; the
    /// answer becomes the current response of the holder, the one before it the previous response,
    /// and a response event lets the transitions to Stop choose on it.
    /// </summary>
    public class MakeRequest<TResponse> : ResponseState<TResponse> where TResponse : SpinResponse
    {
        private readonly ISpinRequestor<TResponse> _spinRequestor;

        public MakeRequest(BaseState parentState, ISpinRequestor<TResponse> spinRequestor, ResponseHolder<TResponse> responseHolder, string id)
            : base(parentState, id, responseHolder)
        {
            _spinRequestor = spinRequestor;
            Entered += RequestSpin;
        }

        private async void RequestSpin()
        {
            TResponse response;
            try
            {
                response = await _spinRequestor.DoRequest();
            }
            catch (OperationCanceledException)
            {
                // Left while asking: the machine went with its request.
                return;
            }

            ResponseHolder.PushResponse(response);
            Root.SendEvent(new ResponseEvent<TResponse>(response));
        }
    }
}
