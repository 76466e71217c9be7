/*
 * Declares a copier that copies reels for one slot index between a source and a target game mode.
 */
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;

namespace TelmeRia.Slot.Slot.Slot280.ReelCopier
{
	internal interface ISlot280ReelCopier
	{
		Slot280GameMode FromMode { get; }
		Slot280GameMode ToMode { get; }
		void CopyReels(int slotIndex);
	}
}
