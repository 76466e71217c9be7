// Stand-in for the engine's Monosyne.Input.Touch: one contact of a finger or pointer with the screen.
namespace Monosyne.Input
{
    public class Touch
    {
        public Touch(TouchDeviceType deviceType, bool isPrimary, uint id, Point location, long timestamp)
        {
            DeviceType = deviceType;
            IsPrimary = isPrimary;
            Id = id;
            Location = location;
            Timestamp = timestamp;
        }

        public TouchDeviceType DeviceType { get; }

        public bool IsPrimary { get; }

        public uint Id { get; }

        public Point Location { get; }

        /// <summary>When the touch happened, in milliseconds.</summary>
        public long Timestamp { get; }
    }
}
