/*
 * Sends the footer win message after a spin, except during this slot's free spins or while a
 * jackpot is in progress.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Shared.Slot.SlotEventSenders;

namespace TelmeRia.Slot.Slot.Slot134.Footer
{
	class Slot134FooterEventSenderComponent : FooterEventSenderComponent
	{
		private readonly FreeSpinsActivityEngineDetector _freeSpinsDetector = new Slot134FreeSpinsActivityEngineDetector();

		protected override void SendWinMessage(SpinResponse current, SpinResponse previous)
		{
			// Either condition suppresses the message; the free-spin detector gets no context
			// argument, only the two responses.
			if (_freeSpinsDetector.IsActive(null, current, previous) || IsJackpotActive(current))
				return;
			MachineEnvironment.EventAggregator.SendMessage(new Win(current.WinAmount, current.FreeSpinsAmount));
		}

		private bool IsJackpotActive(SpinResponse response)
		{
			// A jackpot counts as active when any progressive state has checkpoints; a null
			// response or state list gives false.
			return response?.ProgressiveStates?.Exists(item => item.checkpoints != null) ?? false;
		}
	}
}
