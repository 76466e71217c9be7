/*
 * State names for the Slot260 state machine: explosion, wild deletion and icon sticking, each
 * valued by nameof.
 */
namespace TelmeRia.Slot.Slot.Slot260.StateMachine
{
    public static class Slot260GameStateMachineStates
    {
        public const string Explosion = nameof(Explosion);
        public const string DeleteWilds = nameof(DeleteWilds);
        public const string StickIcons = nameof(StickIcons);
    }
}
