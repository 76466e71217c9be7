/*
 * Starts the bonus game inside a door sequence: show the fade, open the door, mute sound, start
 * the bonus, close the door, hide the fade and play sound again. On recovery the same sequence
 * runs with the restored flag set, between popup-opened and popup-closed messages.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Shared.Slot.Events;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot113 {
	internal class Slot113StartBonusComponent : StateMachineStartBonusComponent {
		private readonly Slot113DoorOpenerComponent _doorOpenerComponent;

		public Slot113StartBonusComponent(Slot113DoorOpenerComponent doorOpenerComponent) : base(false) {
			_doorOpenerComponent = doorOpenerComponent;
		}

		protected override async void OnBonus() {
			await StartBonusInternal(false);
		}

		protected override async void OnBonusRecovery() {
			MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsOpened>();
			await StartBonusInternal(true);
			MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
		}

		private async Task StartBonusInternal(bool isRestored) {
			await _doorOpenerComponent.ShowFadeAsync();
			await _doorOpenerComponent.OpenDoorAsync();
			_doorOpenerComponent.MuteSound();
			await StartBonusAsync(isRestored);
			await _doorOpenerComponent.CloseDoorAsync();
			await _doorOpenerComponent.HideFadeAsync();
			_doorOpenerComponent.PlaySound();
		}
	}
}
