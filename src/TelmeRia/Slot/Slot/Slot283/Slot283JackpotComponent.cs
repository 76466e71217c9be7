/*
 * Extends the Slot196 jackpot panel so that jackpot animations always start in no-count mode. A
 * Won event lowers that jackpot's displayed value by its prize pool.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot125.Jackpot;
using TelmeRia.Slot.Slot.Slot196;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using TelmeRia.Shared.Slot.Events.Jackpot;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot283
{
	internal class Slot283JackpotComponent : Slot196JackpotComponent, IListener<JackpotEvents.Won>
	{
		public Slot283JackpotComponent(IList<int> jackpotProgressiveIds, IJackpotConfig slotConfig)
			: base(jackpotProgressiveIds, slotConfig)
		{
		}

		protected override void StartJackpotsAnimations(bool doNotCount = false)
		{
			// The caller's argument is discarded, and true is always passed on.
			base.StartJackpotsAnimations(doNotCount: true);
		}

		public void Handle(JackpotEvents.Won message)
		{
			ResetJackpotProgress(message.JackpotItem.Id);
		}

		private void ResetJackpotProgress(int jackpotId)
		{
			Slot125JackpotPanelItem slot125JackpotPanelItem = base.JackpotItems[jackpotId];
			// The item is found by the won jackpot's id. For example, a CurValue of 1500 and a
			// PrizePool of 1000 leave 500.
			slot125JackpotPanelItem.CurValue -= slot125JackpotPanelItem.PrizePool;
		}
	}
}
