/*
 * Default watermark settings: icons 14 to 20, a per-icon cap of 60, a total limit of 100000
 * (checked by Slot270MaxWatermarkComponent), and no watermarks shown at slot start.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot270.Configs
{
    public class Slot270WatermarkIconsConfig : IWatermarkIconsConfig
    {
        public IList<int> WatermarkIcons { get; set; } = new List<int> {14, 15, 16, 17, 18, 19, 20};
        public int MaxWatermarkOnIconAmount { get; set; } = 60;
        public int TotalWatermarkFeatureLimit { get; set; } = 100000;
        public bool IsShowWatermarksOnSlotStart { get; set; } = false;
    }
}
