/*
 * Holds fixed jackpot panel settings: panel numbers 1 to 5 are paired by position with the five
 * jackpot node ids, and both lists can be replaced through their setters.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Jackpot;

namespace TelmeRia.Slot.Slot.Slot281.Progress
{
	public class Slot281JackpotPanelConfig : ISlot273JackpotPanelConfig
	{
		public IList<int> JackpotPanelMap { get; set; } = new List<int> { 1, 2, 3, 4, 5 };

		public IList<string> JackpotNodeIDs { get; set; } = new List<string> { "jp_mini", "jp_minor", "jp_major", "jp_grand", "jp_mega" };
	}
}
