/*
 * Slot parameters for games with super symbols. They create an icon enumerator whose correction
 * function replaces an index with a random low icon. They also shift the reel configuration by the
 * height of the tallest super symbol.
 */
namespace TelmeRia.Slot.SlotCommon
{
	using System.Collections.Generic;
	using System.Linq;
	using TelmeRia.Core.Icons;
	using TelmeRia.Slot.SlotCommon;
	using Monosyne.Components;
	using Monosyne.Ext.Utils;
	using ReelsEngine;

	public class SymbolIconsSlotParams : DefaultGraphicsSlotParams
	{
		public List<int> LowIcons = new List<int>();

		public override IIconEnumerator CreateIconEnumerator()
		{
			return new SymbolEnumerator(ReelCount, LineCount, SuperSymbols, CorrectionFunc);
		}

		protected virtual int CorrectionFunc(int index)
		{
			//Нужно мелкие иконки распределить по карте.
			var id = RandomUtils.Next(0, LowIcons.Count);
			return LowIcons[id];
		}

		public override IReelsConfig CreateReelConfig(GameComponent so)
		{
			var result = (DefaultReelsConfig)base.CreateReelConfig(so);

			//Точка отсчета в центре рилла, нужно сдвинуть на последний индекс
			var maxHeight = SuperSymbols.Max(symbol => symbol.Height) - 1;
			result.Offset = new Monosyne.Vector2D(0, -result.SymbolSize.Y * maxHeight);

			return result;
		}
	}
}
