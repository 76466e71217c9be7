/*
 * Fixed Slot272 anticipation values: spin speed 100, duration 2950, acceleration duration 100.
 */
using TelmeRia.Shared.Slot.Anticipation.Config;

namespace TelmeRia.Slot.Slot.Slot272.Config.Anticipation;

public class Slot272AnticipationConfig : IAnticipationConfig
{
    public int SpinSpeed => 100;
    public int Duration => 2950;
    public int AccelerationDuration => 100;
}
