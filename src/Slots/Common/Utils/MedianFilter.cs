using System;
using System.Collections.Generic;
using System.Linq;

namespace Slots.Common.Utils
{
    /// <summary>
    /// Smooths a stream of values (frame times) by the median of the last few, so that one slow
    /// frame does not make a wheel jump; the result never goes above maxValue, so a run of slow
    /// frames moves it at most that much at a time.
    /// </summary>
    public class MedianFilter
    {
        private readonly int _size;
        private readonly float _maxValue;
        private readonly Queue<float> _values = new Queue<float>();

        public MedianFilter(int size, float maxValue)
        {
            _size = size;
            _maxValue = maxValue;
        }

        /// <summary>
        /// Adds the value and gives the median of the values kept; of an even count, the mean of
        /// the two middle ones.
        /// </summary>
        public void AddValue(float value, out float filtered)
        {
            _values.Enqueue(value);
            if (_values.Count > _size)
                _values.Dequeue();

            var sorted = _values.OrderBy(v => v).ToList();
            var middle = sorted.Count / 2;
            var median = sorted.Count % 2 == 1 ? sorted[middle] : (sorted[middle - 1] + sorted[middle]) / 2;
            filtered = Math.Min(median, _maxValue);
        }
    }
}
