/*
 * Holds a farm currency type with a quantity that can be changed, unlike the type.
 */
using System;

namespace TelmeRia.Slot.Slot.Slot185.FarmMarket
{
	public class FarmCurrencyInfo
	{
		public FarmCurrencyInfo(FarmCurrencyType type, int quantity)
		{
			Type = type;
			Quantity = quantity;
		}

		public FarmCurrencyType Type { get; }
		public int Quantity { get; set; }
	}
}
