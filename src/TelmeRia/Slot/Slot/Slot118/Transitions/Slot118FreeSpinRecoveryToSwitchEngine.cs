using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot118.Transitions
{
    /// <summary>
    /// Free spin recovery goes to SwitchEngine when the recovered response is in, or moves to, a mini slot zone.
    /// </summary>
    internal class Slot118FreeSpinRecoveryToSwitchEngine<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse
    {
        private readonly Slot118GameZoneManager _gameZoneManager;

        public Slot118FreeSpinRecoveryToSwitchEngine(AbstractState targetState, ResponseHolder<TResponse> responseHolder, Slot118GameZoneManager gameZoneManager) : base(targetState, responseHolder)
        {
            _gameZoneManager = gameZoneManager;
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return !_gameZoneManager.IsMainEngineActiveForCurrentAndNextSpin;
        }
    }
}
