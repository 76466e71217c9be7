/*
 * Builds the list of listener items for a jackpot panel.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.Components.Jackpot
{
    public interface IJackpotPanelItemsBuilder<T> where T : IJackpotItemListener
	{
		IList<T> Build();
	}
}
