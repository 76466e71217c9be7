/*
 * Routes regular and free-spin switches to both the slot switcher and the icon switcher. The slot
 * switcher is built and initialized once, on the first switch call, through the lazy field.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using System;

namespace TelmeRia.Slot.Slot.Slot286.Switcher
{
	public class Slot286SlotSwitcherController : ISlotSwitcherController
	{
		private readonly Func<Slot286SlotSwitcher> _switcherBuilder;
		private readonly Slot286IconSwitcher _iconSwitcher;
		private readonly IResponseProvider<SpinResponse> _responseProvider;
		private readonly Lazy<ISlotSwitcher> _switcher;

		public Slot286SlotSwitcherController(
			Func<Slot286SlotSwitcher> switcherBuilder,
			Slot286IconSwitcher iconSwitcher,
			IResponseProvider<SpinResponse> responseProvider)
		{
			_switcherBuilder = switcherBuilder;
			_iconSwitcher = iconSwitcher;
			_responseProvider = responseProvider;
			_switcher = new Lazy<ISlotSwitcher>(CreateSwitcher);
		}

		private ISlotSwitcher CreateSwitcher()
		{
			var value = _switcherBuilder();
			value.Initialize();
			return value;
		}

		public void SwitchToRegular()
		{
			_iconSwitcher.Switch(0);
			_switcher.Value.Switch(0);
		}

		public void SwitchToFreeSpins()
		{
			// The free-spin mode comes from the current spin response, so one must be present. Its
			// id is passed as the mode to both switchers.
			int id = _responseProvider.Current.freeSpinModeId;
			_switcher.Value.Switch(id);
			_iconSwitcher.Switch(id);
		}

		public void SwitchToReSpins()
		{
		}
	}
}
