/*
 * Lists spin states; None comes first, so it is the default value zero.
 */
namespace TelmeRia
{
    public enum SpinsState
    {
        None,
        Ordinary,
        FreeSpins,
        ReSpins,
        StartFreeSpins
    }
}
