using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    /// <summary>
    /// Goes from reel stop to the scatter stage when the spin has a scatter and no bonus.
    /// </summary>
    public class StopToScatter<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public StopToScatter(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // Bonus is excluded so that StopToBonus alone takes responses with both flags.
            return !re.Response.IsBonus && re.Response.IsScatter;
        }
    }
}
