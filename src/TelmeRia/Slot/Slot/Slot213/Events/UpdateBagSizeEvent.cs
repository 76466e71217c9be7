/*
 * Immutable message carrying the new bag size as an integer.
 */
namespace TelmeRia.Slot.Slot.Slot213.Events
{
	class UpdateBagSizeEvent
	{
		public int BagSize { get; }

		public UpdateBagSizeEvent(int bagSize)
		{
			BagSize = bagSize;
		}
	}
}
