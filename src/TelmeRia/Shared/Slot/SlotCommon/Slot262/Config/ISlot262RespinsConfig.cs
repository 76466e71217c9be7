/*
 * Respins settings: a force finish multiplier and integer delays for counter, retrigger and win
 * updates.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.Slot262.Config
{
    public interface ISlot262RespinsConfig
    {
        int ForceFinishMultiplier { get; }
        int RespinCounterUpdateDelay { get; }
        int RespinRetriggerDelay { get; }
        int DelayBeforeWinUpdate { get; }
    }
}
