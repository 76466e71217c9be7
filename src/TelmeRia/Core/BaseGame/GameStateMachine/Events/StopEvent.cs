using Monosyne.Events;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Events
{
    /// <summary>
    /// Asks the game state machine to stop the running spin.
    /// </summary>
    public class StopEvent : Event
    {
    }
}
