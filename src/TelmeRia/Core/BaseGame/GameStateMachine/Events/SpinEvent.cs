using Monosyne.Events;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Events
{
    /// <summary>
    /// Asks the game state machine to start a spin.
    /// </summary>
    public class SpinEvent : Event
    {
    }
}
