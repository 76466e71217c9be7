/*
 * Generic watermark node holding a mutable list of drawable entries, each pairing a 2D position
 * with info of type T.
 */
using System.Collections.Generic;
using Monosyne;

namespace TelmeRia.Shared.Slot.Watermarks
{
    public interface IWatermarkNode<T> : IWatermarkNode where T: class
    {
        List<WatermarkInfo<T>> DrawableWatermarks { get; }
    }
    
    public struct WatermarkInfo<T> where T : class
    {
        public Vector2D Position;
        public T Info;
    }
}
