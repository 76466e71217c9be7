namespace TelmeRia.Slot.Wheel
{
    /// <summary>
    /// Tells whether the wheel's angle points at a sector.
    /// </summary>
    public interface ISectorDetector
    {
        bool IsCurrentSector(IWheelSector sector, float angle);
    }
}
