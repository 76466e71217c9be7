/*
 * Drives the Slot121 footer's free spins total. Wins seen before free spins are remembered, and
 * the Start handler switches the footer into free spins mode and shows that remembered amount.
 */
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.Footer;
using Slots.Common.Utils;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Events;

namespace TelmeRia.Slot.Slot.Slot121.Footer
{
	internal class Slot121FooterComponent : FooterWithGameStateMachine<Slot121Footer>
	{
		private long _startFreeSpinsAmount;

		public override void Handle(SlotEvents.Win message)
		{
			base.Handle(message);
			long winAmount = (long) message.FreeSpinsAmount;
			if (_footer.IsFreeSpins)
			{
				_footer.SetTotalWin(winAmount);
			}
			else
			{
				// Kept for the Start handler, which shows it once free spins begin.
				_startFreeSpinsAmount = winAmount;
			} 
		}

		public override void Handle(Recovery message)
		{
			base.Handle(message);
			_footer.SetTotalWin((long) message.FreeSpinsAmount);
		}

		/// <summary>
		/// Waits on the message awaiter before touching the footer. SetTotalWin comes after the
		/// mode calls because the footer ignores it unless IsFreeSpins is true.
		/// </summary>
		public override async void Handle(Start message)
		{
			SkipIdle = true;
			await message.Awaiter.Task;
			if (!_footer.IsFreeSpins)
			{
				_footer.SetFreeSpinMode(true);
				_footer.SetAdditionalFreeSpinsMode(true);
				_footer.SetBalance(_gameSession.CurrentCoins);
				_footer.SetFreeSpinsCounter((int) message.FreeSpinsAmount, message.TotalFreeSpins, 1);
				_footer.SetTotalWin(_startFreeSpinsAmount);
			}
		}
	}
}
