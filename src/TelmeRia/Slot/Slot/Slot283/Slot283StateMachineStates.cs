/*
 * Holds string names shared between the Slot283 state machine configuration and its users.
 */
namespace TelmeRia.Slot.Slot.Slot283
{
    public class Slot283StateMachineStates
    {
        public const string BeforeBonusAnimationsState = "BeforeBonusAnimationsState";
        public const string StopToBonus = "StopToBonus";
    }
}
