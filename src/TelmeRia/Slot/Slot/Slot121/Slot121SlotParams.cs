/*
 * Slot121 slot parameters, all set in the constructor: three lines, a footer type with a free
 * spins count, two wild icon descriptors and the V3 scene version.
 */
using ContentSystem.Scenes;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot121
{
	public class Slot121SlotParams : SeparatedResourceSlotParams
	{
		public Slot121SlotParams()
		{
			LineCount = 3;
			FooterType = FooterType.ButtonsFooterWithLinesAndFreeSpinsCountWithoutTicketPrice;
			WildIcons = (new List<IconDescr>
			{
				new IconDescr(2, 1),
				new IconDescr(15, 1)
			});
			SceneVersion = SceneVersion.V3;
		}
	}
}
