/*
 * Settable jackpot panel config: an integer panel map and a list of node ids.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot273.Jackpot
{
	public interface ISlot273JackpotPanelConfig
    {
		IList<int> JackpotPanelMap { get; set; }
		IList<string> JackpotNodeIDs { get; set; }
    }
}
