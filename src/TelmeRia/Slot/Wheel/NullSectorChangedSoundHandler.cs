/*
 * Sound handler that does nothing when the sector changes.
 */
namespace TelmeRia.Slot.Wheel
{
    public class NullSectorChangedSoundHandler : IWheelSectorChangedSoundHandler
    {
        public void HandleSectorChanged(IWheelSector sector)
        {
        }
    }
}
