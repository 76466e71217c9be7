/*
 * Holds Slot290 anticipation settings, defaulting to spin speed 20, duration 500 and acceleration
 * duration 1200, each settable.
 */
using TelmeRia.Shared.Slot.Anticipation.Config;

namespace TelmeRia.Slot.Slot.Slot290.Config.Anticipation
{
    public class Slot290AnticipationConfig : IAnticipationConfig
    {
        public int SpinSpeed { get; set; } = 20;
        public int Duration { get; set; } = 500;
        public int AccelerationDuration { get; set; } = 1200;
    }
}
