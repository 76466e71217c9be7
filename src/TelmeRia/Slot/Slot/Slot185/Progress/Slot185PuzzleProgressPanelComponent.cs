/*
 * Changes how a progress result is handled: only a result marked as a bonus goes through the base
 * bonus flow, and any other result sends a PopupIsClosed message through the event aggregator
 * instead.
 */
using Slots.Common;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Components.PuzzleFeature;
using TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components.ProgressPanel;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot185.Progress
{
	internal class Slot185PuzzleProgressPanelComponent : PuzzleProgressPanelComponent
	{
		/// <summary>
		/// Used only to send that message when a result is not a bonus.
		/// </summary>
		private readonly IEventAggregator _eventAggregator;

		public Slot185PuzzleProgressPanelComponent(
			PuzzleProgressPanel progressPanel,
			ISlotBonus progressBonus,
			IPuzzleFeatureActivationFactory featureActivationFactory,
			IEventAggregator eventAggregator) : base(
			progressPanel,
			progressBonus,
			featureActivationFactory)
		{
			_eventAggregator = eventAggregator;
		}

		protected override async Task ProgressBonus(ProgressResult progressResult, ProgressiveState progressiveDto)
		{
			if (progressResult.IsBonus)
			{
				await base.ProgressBonus(progressResult, progressiveDto);
			}
			else
			{
				_eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
			}
		}
	}
}
