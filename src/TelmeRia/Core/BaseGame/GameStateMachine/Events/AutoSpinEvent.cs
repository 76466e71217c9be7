using Monosyne.Events;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Events
{
    /// <summary>
    /// Asks the game state machine for the next spin of an autospin run; kept apart from
    /// SpinEvent so that idle takes it through the autospin transition.
    /// </summary>
    public class AutoSpinEvent : Event
    {
    }
}
