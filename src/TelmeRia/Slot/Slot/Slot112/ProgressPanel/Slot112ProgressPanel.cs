/*
 * Slot112 progress panel, which takes the step count straight from
 * ProgressiveState.currentProgress instead of accumulating it. A count of 0 clears the view. Any
 * other count animates that one step, and if the spin holds the progressive mini-game the panel
 * then clears the ladder.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Events;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components.ProgressPanel;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot112.ProgressPanel
{
    internal class Slot112ProgressPanel : global::TelmeRia.Slot.Components.ProgressPanel.ProgressPanel<Slot112ProgressPanelView>
    {
        public Slot112ProgressPanel(Slot112ProgressPanelView view, List<int> progressIcons)
            :base(view, progressIcons)
        { }

        public override async Task<ProgressResult> UpdateProgressAsync(SpinResult spinResult, ProgressiveState progressiveState)
        {
            var result = new ProgressResult
            {
                IsBonus = Slot112Helper.IsSpinResultContainsProgressiveMiniGame(spinResult)
            };

            // Current is overwritten by the state's value, so a missing step or a skipped step is
            // never filled in here.
            Current = progressiveState.currentProgress;
            
            if (Current == 0)
                _view.ResetProgress();
            else
            {
                // Size, coins and icons are passed as zero or empty because the view's
                // IncrementProgress reads only the value.
                await _view.IncrementProgress(Current, 0, 0, new List<IconIndex>() { });
                // The ladder is cleared only after the increment animation has completed and
                // before the result reaches the component, which then starts the bonus.
                if (result.IsBonus) _view.ResetProgress();
            }

            return result;
        }
    }
}
