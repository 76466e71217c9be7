/*
 * Declares a single switch that enables or disables the free spins panel.
 */
namespace TelmeRia.Slot.Slot.Slot275.FreeSpins
{
	public interface ISlot275FreeSpinsPanelController
	{
		void SetEnabled(bool value);
	}
}
