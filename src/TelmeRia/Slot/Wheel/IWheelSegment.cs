namespace TelmeRia.Slot.Wheel
{
    /// <summary>
    /// The arc of the wheel a sector covers, in degrees.
    /// </summary>
    public interface IWheelSegment
    {
        float StartAngle { get; }

        float EndAngle { get; }

        float MedianAngle { get; }
    }
}
