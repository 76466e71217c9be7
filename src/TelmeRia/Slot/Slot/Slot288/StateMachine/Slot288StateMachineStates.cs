
/*
 * Holds the Slot288 icon-expansion state name, equal to its identifier.
 */
namespace TelmeRia.Slot.Slot.Slot288.StateMachine;

public static class Slot288StateMachineStates
{
    public const string ExpandIcons = "ExpandIcons";
}
