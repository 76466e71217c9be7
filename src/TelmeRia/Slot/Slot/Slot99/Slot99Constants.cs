/*
 * Holds Slot99 lookup values: six icon ids in IconsToChange and two integer constants.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot99
{
	internal static class Slot99Constants
	{
		public static readonly List<int> IconsToChange = new List<int>
		{
			3,
			4,
			5,
			13,
			14,
			15
		};

		public const int CorrectIconsIdValue = 20;

		public const int MaxRandomVoicesIndex = 7;
	}
}
