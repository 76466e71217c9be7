/*
 * Declares getters for the current and new free spin icon values and for a list of new values.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot275.FreeSpins
{
	public interface ISlot275FreeSpinsPanelDataProvider
	{
		double GetCurrentFreeSpinIconValue();
		double GetNewFreeSpinIconValue();
		IList<double> GetNewFreeSpinValues();
	}
}
