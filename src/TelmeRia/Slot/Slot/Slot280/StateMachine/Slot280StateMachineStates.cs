
/*
 * Holds Slot280 state machine state names as string constants equal to their identifiers.
 */
namespace TelmeRia.Slot.Slot.Slot280.StateMachine;

static class Slot280StateMachineStates
{
    public const string FreeSpinsRetrigger = "FreeSpinsRetrigger";
    public const string GoodFortune = "GoodFortune";
}
