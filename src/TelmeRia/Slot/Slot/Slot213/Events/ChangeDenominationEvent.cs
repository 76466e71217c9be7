/*
 * Immutable message carrying one integer denomination value.
 */
namespace TelmeRia.Slot.Slot.Slot213.Events
{
	class ChangeDenominationEvent
	{
		public int Denomination { get; }

		public ChangeDenominationEvent(int denomination)
		{
			Denomination = denomination;
		}
	}
}
