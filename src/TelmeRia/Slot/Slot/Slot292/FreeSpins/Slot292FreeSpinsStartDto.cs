/*
 * Extends the shared free-spins start data with two flags, super and retrigger, which the start
 * popup controller reads to pick its displayed state.
 */
namespace TelmeRia.Slot.Slot.Slot292.FreeSpins
{
	using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
	
	public class Slot292FreeSpinsStartDto : FreeSpinStartDto
	{
		public bool IsSuperFreeSpins { get; }
		public bool IsFreeSpinsRetrigger { get; }

		public Slot292FreeSpinsStartDto(int currentFreeSpins, int totalFreeSpins, int freeSpinsAmount, int freeSpinModeId,
			bool isSuperFreeSpins, bool isFreeSpinsRetrigger)
			: base(currentFreeSpins, totalFreeSpins, freeSpinsAmount, freeSpinModeId)
		{
			IsSuperFreeSpins = isSuperFreeSpins;
			IsFreeSpinsRetrigger = isFreeSpinsRetrigger;
		}
	}
}
