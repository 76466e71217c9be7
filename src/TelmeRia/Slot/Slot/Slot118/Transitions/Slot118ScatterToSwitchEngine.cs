/*
 * Passes a response from the scatter stage to the engine-switch state when it carries no bonus and
 * the shared Slot118GameZoneManager reports that the engine will be switched.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot118.Transitions
{
    /// <summary>
    /// After the scatter stage, goes to SwitchEngine when the response moves play to another game zone.
    /// </summary>
    internal class Slot118ScatterToSwitchEngine<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse
    {
        /// <summary>
        /// Only read here, never written, so WillEngineBeSwitched must already hold its value for
        /// this spin when the response event arrives.
        /// </summary>
        private readonly Slot118GameZoneManager _gameZoneManager;

        public Slot118ScatterToSwitchEngine(AbstractState targetState, ResponseHolder<TResponse> responseHolder, Slot118GameZoneManager gameZoneManager) : base(targetState, responseHolder)
        {
            _gameZoneManager = gameZoneManager;
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // A bonus response fails even when the zone manager expects a switch. The flag is read
            // at event time, not at construction.
            return !re.Response.IsBonus && _gameZoneManager.WillEngineBeSwitched;
        }
    }
}
