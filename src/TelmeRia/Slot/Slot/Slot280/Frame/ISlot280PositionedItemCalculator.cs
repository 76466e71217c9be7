/*
 * Declares a mapping from a spin response to a sequence of positioned item info.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot280.Frame
{
	public interface ISlot280PositionedItemCalculator
	{
		IEnumerable<Slot280PositionedItemInfo> GetPositionedItemsInfo(SpinResponse response);
	}
}
