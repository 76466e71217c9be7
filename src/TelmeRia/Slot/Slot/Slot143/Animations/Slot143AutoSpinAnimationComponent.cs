/*
 * Makes each auto-spin and manual spin first await the shared switching helper. The base spin
 * logic therefore runs only after any pending switch between the base-game and free-spins reel
 * sets has finished and the slot reports ready.
 */
using System;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot143.SlotSwitching;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot143.Animations
{
	internal class Slot143AutoSpinAnimationComponent : AutoSpinAnimationComponent
	{
		private readonly Slot143SwitchingHelper _switchingHelper;

		public Slot143AutoSpinAnimationComponent(Slot143SwitchingHelper switchingHelper, FooterComponent footerComponent) : base(footerComponent)
		{
			_switchingHelper = switchingHelper;
		}

		protected override async void AutoSpin(SpinResponse current, SpinResponse previous)
		{
			await _switchingHelper.SlotSwitching();
			base.AutoSpin(current, previous);
		}

		protected override async void DoSpin()
		{
			await _switchingHelper.SlotSwitching();
			base.DoSpin();
		}
	}
}
