/*
 * Lets random slot sounds run only when respins are not active: IsCanRun converts the spin result,
 * asks the respin detector about its view reels, and defers to the base checks only if no respin
 * is active.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
	internal class Slot199RandomSlotSoundsComponent : RandomSlotSoundsComponent
	{
		private readonly ReSpinsActivityEngineDetector _reSpinsActivityEngineDetector;

		public Slot199RandomSlotSoundsComponent(ReSpinsActivityEngineDetector reSpinsActivityEngineDetector) : base(false)
		{
			_reSpinsActivityEngineDetector = reSpinsActivityEngineDetector;
		}

		protected override bool IsCanRun(SpinResult response)
		{
			var converted = response.ToSpinResponse();
			
			return !_reSpinsActivityEngineDetector.IsActive(converted.ViewReels, CurrentResponse, PreviousResponse) &&
				   base.IsCanRun(response);
		}
	}
}
