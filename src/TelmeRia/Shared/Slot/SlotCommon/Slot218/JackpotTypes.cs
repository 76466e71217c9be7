/*
 * Four jackpot tiers with explicit integer values from 0 to 3.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.Slot218
{
    public enum JackpotTypes
    {
        Mini = 0,
        Minor = 1,
        Major = 2,
        Mega = 3
    }
}
