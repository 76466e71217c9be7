/*
 * Footer without lines that switches its win title between two labels, starting on the plain
 * "WIN:" label after construction.
 */
using TelmeRia.Core.ReelNetAPI;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Footer;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Slot.Slot.Slot134.Footer
{
	class Slot134Footer : FooterWithoutLines, IFooterWithTotalWin
	{
		private const string TotalWinPattern = "TOTAL WIN:";
		private const string WinPattern = "WIN:";

		public GameComponent TotalWinText
		{
			get { return SlotFooter.WinText; }
		}

		public Slot134Footer(bool autoSpinEnabled, IEventAggregator eventAggregator)
			: base(autoSpinEnabled, eventAggregator)
		{
		}

		public override void PostConstruction(ISlotFooter scene)
		{
			base.PostConstruction(scene);
			SetActiveFreeSpinsTexts(false);
		}

		/// <summary>
		/// True shows the total-win label and false the plain label; the title node is cast to a
		/// text renderer node.
		/// </summary>
		public void SetActiveFreeSpinsTexts(bool enable)
		{
			((AbstractTextRendererNode)SlotFooter.TitleWinText).TextRenderer.Text = enable ? TotalWinPattern : WinPattern;
		}

		public override void ResetWin()
		{
			// During free spins the shown win is not reset, so it stays visible between spins.
			if (!_isInFreeSpin)
				base.ResetWin();
		}
	}
}
