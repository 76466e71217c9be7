/*
 * Default anticipation timings. Each property is settable, so loaded configuration can override
 * it.
 */
using TelmeRia.Shared.Slot.Anticipation.Config;

namespace TelmeRia.Slot.Slot.Slot288.Config.Anticipation
{
    public class Slot288AnticipationConfig : IAnticipationConfig
    {
        public int SpinSpeed { get; set; } = 20;
        public int Duration { get; set; } = 500;
        public int AccelerationDuration { get; set; } = 1200;
    }
}
