/*
 * Slot121 footer that hides its free spins texts after construction and shows a total win only
 * during free spins. It resets the win text to the start value whenever the free spins texts are
 * turned on.
 */
using ContentSystem.Scenes;
using TelmeRia.Slot.Footer;
using Monosyne.Scene.V3;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.SlotUi.Footer;
using Slots.Common.Utils;
using System;
using static TelmeRia.Slot.Slot.Slot121.Slot121Constants;

namespace TelmeRia.Slot.Slot.Slot121.Footer
{
	internal class Slot121Footer : FooterWithTotalWinWithoutLines
	{
		public Slot121Footer(Boolean autoSpinEnabled, IEventAggregator eventAggregator) 
			: base(autoSpinEnabled, eventAggregator){	}
		
		public override void PostConstruction(ISlotFooter scene)
		{
			base.PostConstruction(scene);

			SetActiveFreeSpinsTexts(false);
		}

		public override void SetTotalWin(Int64 totalWin)
		{
			// Zero wins and calls outside free spins are ignored, so the footer keeps its last
			// shown total.
			if (totalWin > 0 && IsFreeSpins)
			{
				ActionHelpers.AnimateDigitValue(TotalWinText, totalWin, TotalWinDuration);
				SlotFooter.WinText.TextRenderer.Text = (StringFormater.StringSeparatedByCommaFromNumber(totalWin));
			}
		}

		public override void SetAdditionalFreeSpinsMode(Boolean enable)
		{
			SetActiveFreeSpinsTexts(enable);
			if (enable) 
				SlotFooter.WinText.TextRenderer.Text = TotalWinStartValue;
		}
	}
}
