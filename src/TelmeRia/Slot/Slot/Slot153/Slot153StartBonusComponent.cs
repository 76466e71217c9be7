/*
 * On bonus recovery, announces that a popup is open and waits on the game frame timer. It then
 * starts the bonus in recovery mode and announces the popup closed once the bonus task completes.
 */
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using Monosyne;
using System.Threading;

namespace TelmeRia.Slot.Slot.Slot153
{
	internal class Slot153StartBonusComponent : StateMachineStartBonusComponent
	{
		public Slot153StartBonusComponent()
			: base(false)
		{
		}

		protected override async void OnBonusRecovery()
		{
			MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsOpened>();
			await GameTimer.Wait(200, MachineEnvironment.Game.FramePulse, new CancellationToken());
			await StartBonusAsync(true);
			MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
		}
	}
}
