/*
 * Holds a sector's index, its content and its angle segment, none of which change after
 * construction; the cell builders produce these.
 */
using TelmeRia.Slot.Wheel.SectorContent;

namespace TelmeRia.Slot.Wheel
{
    public class WheelSector : IWheelSector
    {
        public int Index { get; }

        public IWheelSectorContent Content { get; }

        public IWheelSegment Segment { get; }

        public WheelSector(int index, IWheelSectorContent content, IWheelSegment segment)
        {
            Index = index;
            Content = content;
            Segment = segment;
        }
    }
}
