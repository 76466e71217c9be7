/*
 * Adapts the footer to this slot. On reel acceleration, the win field is reset only outside free
 * spins, so the free-spin win stays visible, and then the footer goes into busy-spin state. On
 * reel stop, the base handling is skipped when there is no spin result or when Slot111Helper finds
 * an expanded wild on the win lines.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;


namespace TelmeRia.Slot.Slot.Slot111
{
	public class Slot111FooterComponent : FooterComponent
	{
		private SlotStateListener _slotStateListener;

		public override void Load(LoadContext context)
		{
			base.Load(context);
			_slotStateListener = (context.GameScene as GraphicsSlotGame).SlotStateListener;
		}

		public override void Handle(Accelerate message)
		{
			if (!_slotStateListener.IsFreeSpins)
			{
				_footer.ResetWin();
			}
			_footer.ToBusySpin();
			_footer.OnReelsAccelerate();
		}

		public override void Handle(TelmeRia.Slot.Events.ReelsEvents.Stop message)
		{
			// A null SpinResult also skips the base handler, so nothing happens on stop without a
			// result.
			if (SpinResult != null && !Slot111Helper.IsExpandedWildOnWinLines(SpinResult.winLines, SpinResult.viewReels))
			{
				base.Handle(message);
			}
		}
	}
}
