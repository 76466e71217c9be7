/*
 * Three free spins feature kinds with explicit integer values 0 to 2.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.Slot231
{
    public enum FreeSpinsFeature
    {
        Multiplier = 0,
        WildReel = 1,
        Wilds = 2
    }
}
