/*
 * Pairs a scatter identifier with a free spins amount, both settable after construction.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.Slot268
{
	public class Slot268ScatterItem
	{
		public int Id { get; set; }

		public int FreeSpinsAmount { get; set; }
		
		public Slot268ScatterItem(int id, int freeSpinsAmount)
		{
			Id = id;
			FreeSpinsAmount = freeSpinsAmount;
		}
	}
}
