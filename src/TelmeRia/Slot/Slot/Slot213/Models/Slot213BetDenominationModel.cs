/*
 * One bet range with an id and a state. Both bounds are inclusive, so 5 fits the range 1 to 5.
 */
namespace TelmeRia.Slot.Slot.Slot213.Models
{
	class Slot213BetDenominationModel
	{
		public int Id { get; set; }
		public double MinValue { get; set; }
		public double MaxValue { get; set; }
		public int State { get; set; }

		public bool InRange(double value)
		{
			return value >= MinValue && value <= MaxValue;
		}
	}
}
