using TelmeRia.Slot.Wheel.SectorContent;

namespace TelmeRia.Slot.Wheel
{
    /// <summary>
    /// One sector of a wheel: its place in the order, what it pays and the arc it covers.
    /// </summary>
    public interface IWheelSector
    {
        int Index { get; }

        IWheelSectorContent Content { get; }

        IWheelSegment Segment { get; }
    }
}
