using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.States
{
    /// <summary>
    /// The state the reels stop in. When it has been entered, with its enter action done, it sends
    /// the current response again, so the transitions out of Stop branch on it.
    /// </summary>
    public class StopState<TResponse> : ResponseState<TResponse> where TResponse : SpinResponse
    {
        public StopState(BaseState parentState, string id, ResponseHolder<TResponse> responseHolder)
            : base(parentState, id, responseHolder)
        {
            Entered += () => Root.SendEvent(new ResponseEvent<TResponse>(CurrentResponse));
        }
    }
}
