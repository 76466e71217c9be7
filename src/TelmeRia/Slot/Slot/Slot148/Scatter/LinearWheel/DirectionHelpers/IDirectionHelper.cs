/*
 * Drives a linear wheel. It moves by a delta, swaps holders when needed, reports the current
 * sector and whether deceleration is active, and adjusts the delta per sector.
 */
namespace TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.DirectionHelpers
{
    public interface IDirectionHelper
    {
        bool IsDecelerationActive(int sector);
        HolderItem GetSwapHolder();
        void Move(double delta);
        bool IsNeedSwap { get; }
        void Swap();
        int GetCurrentSector();
        bool TryGetDelta(int sector, float currentDelta, out float delta);
    }
}
