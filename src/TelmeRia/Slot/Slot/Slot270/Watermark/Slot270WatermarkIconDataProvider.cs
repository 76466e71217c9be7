/*
 * Feeds config data to the watermark engine: the watermark icon ids, whether watermarks show when
 * the slot starts, and a new Slot270WaterItem with a random value for each watermark created.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Watermarks;
using TelmeRia.Slot.Slot.Slot270.Configs;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot270.Watermark
{
    public class Slot270WatermarkIconDataProvider : IWatermarkDataProvider<Slot270WaterItem>, IWatermarkInitializeStateProvider
    {
        private readonly IWatermarkIconsConfig _watermarkIconsConfig;

        public IList<int> WatermarkIcons => _watermarkIconsConfig.WatermarkIcons;

        public bool GetInitialWatermarksState()
        {
            return _watermarkIconsConfig.IsShowWatermarksOnSlotStart;
        }

        public Slot270WatermarkIconDataProvider(IWatermarkIconsConfig watermarkIconsConfig)
        {
            _watermarkIconsConfig = watermarkIconsConfig;
        }
        
        public Slot270WaterItem CreateInfo(int watermarkIconId)
        {
            // The value comes from RandomUtils.Next with 1 as the lower bound and the configured
            // MaxWatermarkOnIconAmount as the upper bound.
            return new Slot270WaterItem(RandomUtils.Next(1, _watermarkIconsConfig.MaxWatermarkOnIconAmount));
        }
    }
}
