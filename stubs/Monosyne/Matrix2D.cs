// Stand-in for the engine's Monosyne.Matrix2D: the 2x2 part (rotation and scale) of a 2D transform.
namespace Monosyne
{
    public struct Matrix2D
    {
        public static readonly Matrix2D Identity = new Matrix2D(1, 0, 0, 1);

        public float M11;
        public float M12;
        public float M21;
        public float M22;

        public Matrix2D(float m11, float m12, float m21, float m22)
        {
            M11 = m11;
            M12 = m12;
            M21 = m21;
            M22 = m22;
        }

        /// <summary>Scales, then turns by the angle in degrees.</summary>
        public static Matrix2D CreateScaleRotation(Vector2D scale, float angle)
        {
            double a = angle * System.Math.PI / 180;
            float cos = (float) System.Math.Cos(a), sin = (float) System.Math.Sin(a);
            return new Matrix2D(scale.X * cos, scale.X * sin, -scale.Y * sin, scale.Y * cos);
        }
    }
}
