/*
 * Exposes watermark icon ids and builds an info object of type T for each icon id.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.Watermarks
{
    public interface IWatermarkDataProvider<T>
    {
        IList<int> WatermarkIcons { get; }

        T CreateInfo(int watermarkIconId);
    }
}
