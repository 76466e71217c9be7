/*
 * Keeps the spin button busy while the respin feature or the mystery mini-game runs. Two flags
 * track this. The feature flag is set by respin Start or IconsReplaced and cleared by End. The
 * mini-game flag follows the mini-game events. The Stop and Decelerate overrides check these flags
 * before deferring to the base footer logic.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot144;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot197
{
	/// <summary>
	/// - switches to busy footer when the mini-game is active.
	/// - switches to busy footer when spin is possible during the respin.
	/// </summary>
	internal class Slot197FooterComponent : FooterWithGameStateMachine<Slot144Footer>, IListener<Slot197Events.MysteryMiniGameReceived>, IListener<Slot197Events.MysteryMiniGameEnded>,
		IListener<Slot197Events.IconsReplaced>, IListener<Start>, IListener<End>
	{
		private bool _isFeatureActive;
		private bool _isMiniGameActive;

		public void Handle(Start message)
		{
			_isFeatureActive = true;
		}

		public void Handle(End message)
		{
			// Clearing the flag changes no button here. The next Stop or Decelerate takes the base
			// path again.
			_isFeatureActive = false;
		}

		public override void Handle(Stop message)
		{
			if (_isFeatureActive || _isMiniGameActive)
			{
				_footer.ToBusySpin();
			}
			else
			{
				base.Handle(message);
			}
		}

		public override void Handle(Decelerate message)
		{
			// Only the feature flag matters here. During the mini-game alone, Decelerate still
			// uses the base behaviour.
			if (_isFeatureActive)
			{
				_footer.ToBusyStop();
			}
			else
			{
				base.Handle(message);
			}
		}

		public void Handle(Slot197Events.MysteryMiniGameReceived message)
		{
			_isMiniGameActive = true;
			_footer.ToBusySpin();
		}

		public void Handle(Slot197Events.MysteryMiniGameEnded message)
		{
			_isMiniGameActive = false;
			// The button returns to idle only if no feature is still running. Otherwise it stays
			// busy.
			if (!_isFeatureActive)
			{
				_footer.ToIdleSpin();
			}
		}

		public void Handle(Slot197Events.IconsReplaced message)
		{
			_isFeatureActive = true;
			_footer.ToBusyStop();
		}
	}
}
