/*
 * Holds the Slot282 stacked icon state name, equal to its identifier.
 */
namespace TelmeRia.Slot.Slot.Slot282.StateMachine;

public static class Slot282StateMachineStates
{
    public const string StackedIcon = "StackedIcon";
}
