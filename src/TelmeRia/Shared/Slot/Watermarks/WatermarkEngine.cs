using System.Collections.Generic;
using Monosyne;

namespace TelmeRia.Shared.Slot.Watermarks
{
    /// <summary>
    /// The watermarks lying on the reels, by reel and line (Point(reel, line), as Slot270's
    /// watermark component and controller address them).
    /// </summary>
    public class WatermarkEngine<T> where T : class
    {
        private readonly Dictionary<Point, T> _watermarks = new Dictionary<Point, T>();

        public void SetWonWatermark(Point point, T info)
        {
            _watermarks[point] = info;
        }

        public void RemoveWatermark(Point point)
        {
            _watermarks.Remove(point);
        }
    }
}
