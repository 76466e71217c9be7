/*
 * Opens the free-spin start popup only when the spin is a scatter and its free-spin collection is
 * not empty. A scatter with no free spins sends nothing.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotEventSenders;

namespace TelmeRia.Slot.Slot.Slot153.FreeSpins
{
	internal class Slot153PopupEventSenderComponent : PopupEventSenderComponent
	{
		protected override void ScatterOnParamedEntered(SpinResponse current, SpinResponse previous)
		{
			if (current.IsScatter && current.FreeSpins.Count > 0)
			{
				OnStartFreeSpinPopup(current, previous);
			}
		}
	}
}
