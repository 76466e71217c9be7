/*
 * Declares the Slot288 reel configuration, exposing only a reel stop delay.
 */
namespace TelmeRia.Slot.Slot.Slot288.Config.Reel;

public interface ISlot288ReelConfig
{
    public int ReelStopDelay { get; }
}
