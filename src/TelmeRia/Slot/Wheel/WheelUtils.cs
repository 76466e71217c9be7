/*
 * Angle helpers working in degrees.
 */
namespace TelmeRia.Slot.Wheel
{
    public static class WheelUtils
    {
        public const float CircleAngle = 360;

        /// <summary>
        /// Wraps any angle into [0, 360), negatives included: -30 becomes 330 and 725 becomes 5.
        /// </summary>
        public static float AsCircleAngle(float angle)
        {
            return ((angle % CircleAngle) + CircleAngle) % CircleAngle;
        }

        public static float GetDistance(float targetAngle, float sourceAngle)
        {
            return GetDistance(targetAngle, sourceAngle, 1);
        }

        /// <summary>
        /// Distance from source to target in the given direction, wrapped into [0, 360). With
        /// target 10 and source 350, direction 1 gives 20 and direction -1 gives 340.
        /// </summary>
        public static float GetDistance(float targetAngle, float sourceAngle, float direction)
        {
            return AsCircleAngle(CircleAngle + direction * (targetAngle - sourceAngle));
        }

        /// <summary>
        /// 2 rotations per second become 0.002 per millisecond, which ToAnglePerMillisecond turns
        /// into 0.72 degrees per millisecond.
        /// </summary>
        public static float ToRotationsPerMillisecond(this float rotationsPerSecond)
        {
            return rotationsPerSecond * 0.001f;
        }

        public static float ToAnglePerMillisecond(this float rotationsPerMillisecond)
        {
            return rotationsPerMillisecond * CircleAngle;
        }
    }
}
