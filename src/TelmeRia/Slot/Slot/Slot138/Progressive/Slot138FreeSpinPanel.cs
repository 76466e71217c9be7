/*
 * Holds the panel's progress count in Current and passes each change to the view. InitProgress
 * copies currentProgress as it is. UpdateProgressAsync finds the progress icons in the spin, folds
 * the count into one fill of the bar, trims the icons to the steps they can still light, and
 * awaits the view's animation before returning the result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Slot.Components.ProgressPanel;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot138.Progressive
{
	internal class Slot138FreeSpinPanel : ProgressPanel<Slot138FreeSpinPanelView>
	{
		public Slot138FreeSpinPanel (Slot138FreeSpinPanelView view, List<int> progressIcons)
			: base (view, progressIcons)
		{
		}

		public void InitProgress (ProgressiveState progressiveState)
		{
			Current = progressiveState.currentProgress;
			_view.InitProgress (progressiveState.currentProgress, progressiveState.progressiveSize, progressiveState.coinsPrizePool);
		}

		public override async Task<ProgressResult> UpdateProgressAsync (SpinResult spinResult, ProgressiveState progressiveState)
		{
			var result = new ProgressResult ();
			var icons = spinResult.FindIcons (_progressIcons);
			// The modulo folds the count into one fill: with size 12, a currentProgress of 14
			// gives 2.
			var progress = progressiveState.currentProgress % progressiveState.progressiveSize;

			if (Current != progressiveState.progressiveSize)
			{
				// A folded value below Current means the count went past a full bar. For example,
				// Current 10 and progress 2 flag a bonus and pin Current at 12.
				if (Current > progress)
				{
					result.IsBonus = true;

					if (IsNeedSkipNextIcon)
					{
						// Only icons for the remaining steps animate: 12 - 10 leaves 2.
						icons = icons.Take (progressiveState.progressiveSize - Current).ToList();
					}

					Current = progressiveState.progressiveSize;
				} else
				{
					Current = progress;
				}
			} else
			{
				// The bar was already full, so only the icons that count toward the new fill
				// animate.
				icons = icons.Take (progress).ToList();
				Current = progress;
			}

			await _view.IncrementProgress (Current, progressiveState.progressiveSize, progressiveState.coinsPrizePool, icons);
			return result;
		}
	}
}
