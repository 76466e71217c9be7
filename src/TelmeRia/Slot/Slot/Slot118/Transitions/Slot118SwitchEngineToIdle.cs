using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot118.Transitions
{
    /// <summary>
    /// Leaves SwitchEngine for Idle when the next spin is the player's own: the next zone is the main one and no free spins are running.
    /// </summary>
    internal class Slot118SwitchEngineToIdle<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        private readonly Slot118GameZoneManager _gameZoneManager;

        public Slot118SwitchEngineToIdle(IResponseState<TResponse> targetState, ResponseHolder<TResponse> responseHolder, Slot118GameZoneManager gameZoneManager) : base((AbstractState)targetState, responseHolder)
        {
            _gameZoneManager = gameZoneManager;
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return re.Response.FreeSpins.Count == 0 && (PreviousResponse == null || PreviousResponse.FreeSpins.Count == 0) && _gameZoneManager.NextGameZone == 0;
        }
    }
}
