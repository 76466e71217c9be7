/*
 * Holds the icon, win-line and watermark settings for the slot. Property initializers supply
 * defaults, and Load replaces each section with what JsonUtils reads from the JSON, falling back
 * to a new default instance. The watermark section is read from the key "WatermarkConfig", which
 * differs from its property name, so JSON keyed by the property name would not be picked up.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.Slot.Slot270.Configs;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot275.Config
{
	public class Slot275Config : ICustomGameConfig
	{
		public void Load(JObject json)
		{
			IconsConfig = JsonUtils.ReadObject(json, nameof(IconsConfig), () => new Slot275IconsConfig());
			WinLinesConfig = JsonUtils.ReadObject(json, nameof(WinLinesConfig), () => new Slot275WinLinesConfig());
			// Key differs from the property name, unlike the two lines above.
			WatermarkIconsConfig = JsonUtils.ReadObject(json, "WatermarkConfig", () => new Slot275WatermarkConfig());
		}

		public Slot275IconsConfig IconsConfig { get; private set; } = new Slot275IconsConfig();
		public Slot275WinLinesConfig WinLinesConfig { get; private set; } = new Slot275WinLinesConfig();
		public IWatermarkIconsConfig WatermarkIconsConfig { get; private set; } = new Slot275WatermarkConfig();
	}

	public class Slot275IconsConfig
	{
		public int WildIconId { get; set; } = 2;
		public int OutOfLineIconId { get; set; } = 12;
		public int JackpotTriggerId { get; set; } = 13;
		public int MinorJackpotId { get; set; } = 14;
		public int MajorJackpotId { get; set; } = 15;
		/// <summary>
		/// Defaults put the trigger and both jackpot ids in AllJackpotIcons, only minor and major
		/// in JackpotIcons, and those same three ids in the watermark defaults.
		/// </summary>
		public IList<int> IconsOrderList { get; set; } = new List<int>() { 2 };
		public IList<int> JackpotIcons { get; set; } = new List<int>() { 14, 15 };
		public IList<int> AllJackpotIcons { get; set; } = new List<int>() { 13, 14, 15 };
	}

	public class Slot275WatermarkConfig : IWatermarkIconsConfig
	{
		public IList<int> WatermarkIcons { get; set; } = new List<int>() { 13, 14, 15 };
		/// <summary>
		/// These two limits have no initializer, so they stay 0 unless the JSON sets them.
		/// </summary>
		public int MaxWatermarkOnIconAmount { get; set; }
		public int TotalWatermarkFeatureLimit { get; set; }
		/// <summary>
		/// Get-only with no initializer, so nothing in this class gives it a value other than
		/// false.
		/// </summary>
		public bool IsShowWatermarksOnSlotStart { get; }
	}

	public class Slot275WinLinesConfig
	{
		public int LightingAnimationDelay { get; set; }
	}
}
