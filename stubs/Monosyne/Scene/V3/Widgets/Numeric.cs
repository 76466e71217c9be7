// Stand-in for the engine's Monosyne.Scene.V3.Widgets.Numeric: the range and value of a progress bar.
namespace Monosyne.Scene.V3.Widgets
{
    public class Numeric
    {
        public float Min { get; set; }

        public float Max { get; set; } = 1;

        private float _value;

        public float Value
        {
            get => _value;
            set
            {
                if (_value == value) return;
                _value = value;
                ValueChanged?.Invoke(value);
            }
        }

        /// <summary>Told of each new value (by the progress bar that shows it).</summary>
        internal System.Action<float> ValueChanged { get; set; }

        public void SetValues(float min, float value, float max)
        {
            Min = min;
            Value = value;
            Max = max;
        }
    }
}
