/*
 * Message with a win amount and a free spins amount; both remain settable after construction.
 */
namespace TelmeRia.Slot.Slot.Slot213.Events
{
	class Slot213WinEvent
	{
		public long WinAmount { get; set; }
		public double FreeSpinsAmount { get; set; }

		public Slot213WinEvent(long winAmount, double freeSpinsamount)
		{
			WinAmount = winAmount;
			FreeSpinsAmount = freeSpinsamount;
		}
	}
}
