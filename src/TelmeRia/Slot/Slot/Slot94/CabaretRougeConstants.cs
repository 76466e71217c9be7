/*
 * Icon indexes for the ordinary and free-spins dancer symbols.
 */
namespace TelmeRia.Slot.Slot.Slot94
{
    internal class CabaretRougeConstants
    {
        public const int OrdinaryDancerIndex = 12;
        public const int FreeSpinsDancerIndex = 13;
    }
}
