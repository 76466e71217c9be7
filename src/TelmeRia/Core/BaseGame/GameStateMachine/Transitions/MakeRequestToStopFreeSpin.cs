/*
 * After a spin request, leads to the stop state of a free spin that is in progress or has just
 * ended.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class MakeRequestToStopFreeSpin<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public MakeRequestToStopFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var result = re.Response;
            // The null-conditional makes a null previous response compare as false. Example:
            // current count 0, previous 2, IsBegin false gives true. Current 0 with no previous
            // response gives false.
            return !result.FreeSpins.IsBegin && (result.FreeSpins.Count > 0 || PreviousResponse?.FreeSpins.Count > 0);
        }
    }
}
