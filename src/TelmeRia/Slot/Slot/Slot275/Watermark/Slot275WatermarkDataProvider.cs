/*
 * Supplies watermark data for this game. It takes the icon list from the watermark icons config,
 * builds the same item for every icon and reports true as the initial watermark state.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Watermarks;
using TelmeRia.Slot.Slot.Slot270.Configs;
using TelmeRia.Slot.Slot.Slot270;

namespace TelmeRia.Slot.Slot.Slot275.Watermark
{
	public class Slot275WatermarkDataProvider : IWatermarkDataProvider<Slot270WaterItem>, IWatermarkInitializeStateProvider
	{
		private readonly IWatermarkIconsConfig _watermarkIconsConfig;

		public IList<int> WatermarkIcons => _watermarkIconsConfig.WatermarkIcons;

		public Slot275WatermarkDataProvider(IWatermarkIconsConfig watermarkIconsConfig)
		{
			_watermarkIconsConfig = watermarkIconsConfig;
		}

		public Slot270WaterItem CreateInfo(int watermarkIconId)
		{
			// The icon id is ignored, so every watermark icon gets an item built from 0.
			return new Slot270WaterItem(0);
		}

		public bool GetInitialWatermarksState()
		{
			// The initial state is the constant true, whatever the config holds.
			return true;
		}
	}
}
