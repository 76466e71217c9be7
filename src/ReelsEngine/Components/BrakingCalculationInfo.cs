/*
 * Mutable holder of three Vector2D values: position, velocity and offset.
 */
namespace ReelsEngine.Components
{
    using Monosyne;

    public class BrakingCalculationInfo
    {
        public Vector2D Position { get; set; }

        public Vector2D Velocity { get; set; }

        public Vector2D Offset { get; set; }
    }
}
