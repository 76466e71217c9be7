using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne;

namespace TelmeRia.Shared.Slot.Watermarks
{
    /// <summary>
    /// The watermarks lying on the reels, by reel and line (Point(reel, line), as Slot270's
    /// watermark component and controller address them); the render node draws each at its cell.
    /// </summary>
    public class WatermarkEngine<T> where T : class
    {
        private readonly Dictionary<Point, T> _watermarks = new Dictionary<Point, T>();
        private readonly IWatermarkNode<T> _node;
        private readonly Func<Point, Vector2D> _getPosition;

        public WatermarkEngine(IWatermarkNode<T> node, Func<Point, Vector2D> getPosition)
        {
            _node = node;
            _getPosition = getPosition;
        }

        public void SetWonWatermark(Point point, T info)
        {
            _watermarks[point] = info;
            UpdateNode();
        }

        public void RemoveWatermark(Point point)
        {
            _watermarks.Remove(point);
            UpdateNode();
        }

        private void UpdateNode()
        {
            _node.DrawableWatermarks.Clear();
            _node.DrawableWatermarks.AddRange(_watermarks.Select(w => new WatermarkInfo<T> { Position = _getPosition(w.Key), Info = w.Value }));
        }
    }
}
