/*
 * Six item states with implicit values, from Default 0 to Prize1 5.
 */
namespace TelmeRia.Slot.Slot.Slot184
{
    internal enum ItemStates
    {
        Default,
        FreeSpins,
        Wheel,
        Prize,
        Prize0,
        Prize1
    }
}
