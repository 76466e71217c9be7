using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    /// <summary>
    /// Goes from reel stop to regular play when neither the previous nor the current response has
    /// free spins.
    /// </summary>
    public class StopToRegularSpin<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public StopToRegularSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var result = re.Response;
            // A null previous response counts as having no free spins, so the very first spin can
            // take this route.
            return !result.IsBonus && !result.IsScatter && result.FreeSpins.Count == 0 && (PreviousResponse == null || PreviousResponse.FreeSpins.Count == 0);
        }
    }
}
