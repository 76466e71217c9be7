/*
 * Config giving the delay between multipliers for the wolf man feature.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    public interface ISlot276WolfManConfig
    {
        int DelayBetweenMultipliers { get; }
    }
}
