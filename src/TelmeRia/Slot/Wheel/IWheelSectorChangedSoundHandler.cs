namespace TelmeRia.Slot.Wheel
{
    /// <summary>
    /// Plays the wheel's tick as the pointer passes into another sector.
    /// </summary>
    public interface IWheelSectorChangedSoundHandler
    {
        void HandleSectorChanged(IWheelSector sector);
    }
}
