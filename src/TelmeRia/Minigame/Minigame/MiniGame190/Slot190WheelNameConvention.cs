/*
 * Supplies the scene names used to find the wheel and each sector's panel and text nodes, the
 * latter through a format placeholder.
 */
using TelmeRia.Slot.Wheel;

namespace TelmeRia.Minigame.Minigame.MiniGame190
{
	public class Slot190WheelNameConvention : IWheelNameConvention
	{
		public string WheelName => "wheel";

		public string WheelSectorPattern => "jp_panel_{0}";

		public string WheelSectorTextName => "jp_text_{0}";

		public string WheelSectorWinStateName => string.Empty;
	}
}
