/*
 * String names for rock states, from unbroken through full broken, plus just added.
 */
namespace TelmeRia.Slot.Slot.Slot213.Models
{
	class RockStates
	{
		public const string UnBrokenState = "UN_BROKEN";
		public const string HalfBroken = "HALF_BROKEN";
		public const string BrokenState = "BROKEN";
		public const string FullBroken = "FULL_BROKEN";
		public const string JustAdded = "JUST_ADDED";
	}
}
