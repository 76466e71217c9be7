using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot118.Transitions
{
    /// <summary>
    /// Leaves SwitchEngine for the next request without the player: while free spins run, or while the next zone is a mini slot (spins are blocked there).
    /// </summary>
    internal class Slot118SwitchEngineToMakeRequest<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public Slot118SwitchEngineToMakeRequest(IResponseState<TResponse> targetState, ResponseHolder<TResponse> responseHolder) : base((AbstractState)targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var result = re.Response;
            return result.FreeSpins.Count > 0 || result.GetNextGameZoneFeature(result.ActiveGameZones.First()) > 0;
        }
    }
}
