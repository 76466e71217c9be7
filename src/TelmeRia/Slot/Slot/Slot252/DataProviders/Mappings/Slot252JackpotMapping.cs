/*
 * Pairs a jackpot state name with the regular and giant icon-id ranges for that jackpot; the
 * values are set once in the constructor and never change.
 */
using TelmeRia.Core;

namespace TelmeRia.Slot.Slot.Slot252.DataProviders.Mappings
{
	internal class Slot252JackpotMapping
	{
		public string JackpotStateName { get; }
		public Range RegularJackpotIcons { get; }
		public Range GiantJackpotIcons { get; }

		public Slot252JackpotMapping(string jackpotStateName, Range regularJackpotIcons, Range giantJackpotIcons)
		{
			JackpotStateName = jackpotStateName;
			RegularJackpotIcons = regularJackpotIcons;
			GiantJackpotIcons = giantJackpotIcons;
		}
	}
}
