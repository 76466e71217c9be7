/*
 * Fixed params for this game: the layout, footer, wild enumerator, super symbols, symbol reels,
 * wild and long icons, and V3 scenes.
 */
using System.Collections.Generic;
using TelmeRia.Core.Icons;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot67
{
	class Slot67SlotParams : BigIconsSlotParams
	{
		public Slot67SlotParams()
		{
			this.LineCount = 4;
			this.ReelCount = 6;
			this.OffSet = 4;
			this.FooterType = FooterType.XParams;
			this.WildEnumerator = new BaseWildEnumerator(1);

			// Five ids, 13 to 17, are each listed three times with the paired values 2, 3 and 4.
			// These are the symbol numbers that the icon model maps icons 2–6 onto.
			this.SuperSymbols = new List<Symbol>
			{
				new Symbol(13, 2, 2),
				new Symbol(13, 3, 3),
				new Symbol(13, 4, 4),
				new Symbol(14, 2, 2),
				new Symbol(14, 3, 3),
				new Symbol(14, 4, 4),
				new Symbol(15, 2, 2),
				new Symbol(15, 3, 3),
				new Symbol(15, 4, 4),
				new Symbol(16, 2, 2),
				new Symbol(16, 3, 3),
				new Symbol(16, 4, 4),
				new Symbol(17, 2, 2),
				new Symbol(17, 3, 3),
				new Symbol(17, 4, 4)
			};

			this.SymbolReels = new[]
			{
				1, 2, 3, 4
			};
			
			// Icon 2 is both the wild icon and the long icon.
			this.WildIcons = new List<IconDescr>
			{
				new IconDescr(2, 1),
			};
			
			this.LongIcons = new List<IconDescr>
			{
				new IconDescr(2, 1)
			};

			this.SceneVersion = ContentSystem.Scenes.SceneVersion.V3;
		}
	}
}
