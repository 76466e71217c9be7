/*
 * Holds the reel stop delay, which defaults to 300 unless configured.
 */
namespace TelmeRia.Slot.Slot.Slot288.Config.Reel
{
    public class Slot288ReelConfig : ISlot288ReelConfig
    {
        public int ReelStopDelay { get; set; } = 300;
    }
}
