/*
 * Auto-spin sound component that passes free-spin background and autospin sound names to its base
 * and turns off its bonus-related sound handling.
 */
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot272
{
	internal class Slot272SoundComponent : AlternativeAutoSpinsSoundComponent
	{
		public Slot272SoundComponent() : base("free_spins_bg", "autospin_sound")
		{
		}

		public override void Subscribe()
		{
			base.Subscribe();
			// After the base subscribes, the stop-to-bonus and bonus-exited handlers are detached,
			// so those state-machine events play nothing here.
			GameStateMachine.StopToBonus.Triggered -= OnStopToBonusTriggered;
			GameStateMachine.Bonus.Exited -= OnBonusExited;
		}

		public override void Handle(OnBonus message)
		{
			// Do nothing
		}

		public override void Handle(BonusFinished message)
		{
			// Do nothing
		}
	}
}
