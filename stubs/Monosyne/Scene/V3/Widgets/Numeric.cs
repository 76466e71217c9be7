// Stand-in for the engine's Monosyne.Scene.V3.Widgets.Numeric: the range and value of a progress bar.
namespace Monosyne.Scene.V3.Widgets
{
    public class Numeric
    {
        public float Min { get; set; }

        public float Max { get; set; } = 1;

        public float Value { get; set; }

        public void SetValues(float min, float value, float max)
        {
            Min = min;
            Value = value;
            Max = max;
        }
    }
}
