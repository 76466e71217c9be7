/*
 * Creates this game's state machine with the zone manager and makes it the environment's machine.
 * It also passes every non-null spin response to the zone manager, so zone queries follow the
 * latest spin.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using Slots.Common.API;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot118
{
    internal class Slot118GameStateMachineComponent : MultiEngineGameStateMachineComponent
    {
        protected readonly Slot118GameZoneManager _gameZoneManager;

        public Slot118GameStateMachineComponent(Slot118GameZoneManager gameZoneManager) : base(-1)
        {
            _gameZoneManager = gameZoneManager;
        }

        protected override void CreateGameStateMachine()
        {
            // The component passes itself as the spin requestor, so requests made by the machine
            // go through DoRequest below.
            _gameStateMachine = new Slot118GameStateMachine<SpinResponse>(_framePulse, this, _gameZoneManager);
            _gameStateMachine.Initialize();
            // The cast requires Slot118GameStateMachine to derive from AbstractGameStateMachine.
            _gameEnvironment.AbstractGameStateMachine = (AbstractGameStateMachine)_gameStateMachine;
        }

        public override async Task<SpinResponse> DoRequest()
        {
            var response = await base.DoRequest();
            // A null response leaves the earlier response in the zone manager, so zone queries
            // keep answering from the last spin.
            if (response != null)
            {
                _gameZoneManager.Response = response;
            }
            return response;
        }
    }
}
