/*
 * Holds the Slot290 scatter counters state name, equal to its identifier.
 */
namespace TelmeRia.Slot.Slot.Slot290.StateMachine;

public static class Slot290States
{
    public const string ScatterCounters = "ScatterCounters";
}
