/*
 * Lists spin kinds with explicit values 0 to 3, with Regular as zero.
 */
namespace TelmeRia.Shared.Slot.Config.NRE
{
    public enum SpinType
    {
        Regular = 0,
        FreeSpin = 1,
        ReSpin = 2,
        Bonus = 3
    }
}
