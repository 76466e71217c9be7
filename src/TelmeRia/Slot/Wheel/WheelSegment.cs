/*
 * Stores a sector's start and end angles and their midpoint, computed once. A segment from 270 to
 * 90 has a median of 180 in either direction.
 */
namespace TelmeRia.Slot.Wheel
{
    public class WheelSegment : IWheelSegment
    {
        public float StartAngle { get; }

        public float EndAngle { get; }

        public float MedianAngle { get; }

        public WheelSegment(float startAngle, float endAngle)
        {
            StartAngle = startAngle;
            EndAngle = endAngle;

            MedianAngle = (StartAngle + EndAngle) * 0.5f;
        }
    }
}
