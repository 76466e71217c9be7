/*
 * A spin-stop footer that hides the line controls instead of setting them up, while its
 * constructor passes both arguments straight to the base.
 */
using Slots.Common;
using Slots.Common.SlotUi.Footer;
using TelmeRia.Slot.Footer;
using TelmeRia.Shared;

namespace TelmeRia.Slot.SlotCommon
{
	internal class FooterWithoutLines : SpinStopFooter
	{
		public FooterWithoutLines(bool autoSpinEnabled, IEventAggregator eventAggregator) : base(autoSpinEnabled, eventAggregator)
		{
		}

		protected override void InitializeLinesButtons(ISlotFooter footer)
		{
			// Either button may be missing, so each one is null-checked on its own.
			if (SlotFooter.LinesIncreaseButton != null)
			{
				SlotFooter.LinesIncreaseButton.SetVisibility(false);
			}
			if (SlotFooter.LinesDecreaseButton != null)
			{
				SlotFooter.LinesDecreaseButton.SetVisibility(false);
			}
		}
	}
}
