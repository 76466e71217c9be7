/*
 * Converts the bonus-finish message into the start of a free-spin round by rewriting the current
 * spin response in place: win cleared, free-spin count and mode taken from the message, and the
 * tickets progress updated.
 */
namespace TelmeRia.Slot.Slot.Slot231 {
	using TelmeRia.Core.BaseGame;
	using TelmeRia.Slot.Components;
	using TelmeRia.Slot.SlotCommon.Slot231;
	using Slots.Common;
	using Slots.Common.API.Model.Machine;

	internal class Slot231BonusComponent : ListenerSlotComponent,
			IListener<Slot231Events.BonusFinish> {
		private const int TicketsProgressiveId = 0;

		/// <summary>
		/// A null previous response makes the lifted comparison false, so the accumulated amount is
		/// kept.
		/// </summary>
		private bool IsPreviousFreeSpin => GameStateMachine.Stop.PreviousResponse?.FreeSpins.Count > 0;

		public void Handle(Slot231Events.BonusFinish message) {
			MachineEnvironment.Footer.ResetWin();
			var response = GameStateMachine.Stop.CurrentResponse;
			var freeSpins = new Core.ReelNetAPI.FreeSpin() {
				Count = message.FreeSpinsCount,
				IsBegin = true
			};

			response.WinAmount = 0;
			// Zeroes the accumulated free-spin amount only when the previous response already had
			// free spins.
			response.FreeSpinsAmount = IsPreviousFreeSpin ? 0 : response.FreeSpinsAmount;
			response.FreeSpins = freeSpins;
			response.freeSpinModeId = message.FreeSpinsModeId;
			// Flags the response as scatter only when the message grants at least one free spin.
			response.IsScatter = freeSpins.Count > 0;
			response.IsBonus = false;

			SetProgress(response, message.CurrentProgress);
		}

		private void SetProgress(Core.ReelNetAPI.SpinResponse response, int currentProgress) {
			// Does nothing when the response has no progressive state with id 0.
			if (response.TryGetProgressiveState(TicketsProgressiveId,
					out ProgressiveState progressiveState)) {
				progressiveState.currentProgress = currentProgress;
			}
		}
	}
}
