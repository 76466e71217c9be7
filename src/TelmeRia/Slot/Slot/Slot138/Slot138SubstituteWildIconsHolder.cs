/*
 * Supplies the substitute table for the inherited holder: drawable id 3 maps to 22, and id 4 maps
 * to 23.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;

namespace TelmeRia.Slot.Slot.Slot138
{
	internal class Slot138SubstituteWildIconsHolder : Slot134BaseSubstituteIconsHolder
	{
		protected override Dictionary<int, int> SubstituteIcons { get; } = new Dictionary<int, int>()
		{
			{ 3, 22 },
			{ 4, 23 }
		};
	}
}
