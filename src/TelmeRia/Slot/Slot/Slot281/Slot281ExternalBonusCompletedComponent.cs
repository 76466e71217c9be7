/*
 * When a BonusFinished event arrives, this component sets currentProgress to zero on the
 * progressive state fetched with 0 from the current spin response. It then asks the progress
 * controller to update, so the accumulator starts empty after the bonus.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot281
{
	public class Slot281ExternalBonusCompletedComponent : ListenerSlotComponent, IListener<SlotEvents.BonusFinished>
	{
		private readonly IProgressController _progressController;
		private readonly IResponseProvider<SpinResponse> _responseProvider;

		public Slot281ExternalBonusCompletedComponent(IProgressController progressController, IResponseProvider<SpinResponse> responseProvider)
		{
			_progressController = progressController;
			_responseProvider = responseProvider;
		}

		public void Handle(SlotEvents.BonusFinished message)
		{
			// The reset must come first; otherwise the update would replay the old value still
			// held in the response.
			ResetProgress();
			_progressController.UpdateProgress();
		}

		private void ResetProgress()
		{
			_responseProvider.Current.GetProgressiveState(0).currentProgress = 0;
		}
	}
}
