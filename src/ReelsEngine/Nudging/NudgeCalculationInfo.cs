/*
 * Holds an enumeration offset and a velocity together as one mutable data record.
 */
using Monosyne;

namespace ReelsEngine.Nudging
{
    public class NudgeCalculationInfo
    {
        public uint EnumerationOffset;
        public Vector2D Velocity;
    }
}
