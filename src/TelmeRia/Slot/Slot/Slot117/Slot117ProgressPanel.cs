/*
 * Advances a progress bar from a spin's progress icons and reports whether the bar filled.
 * UpdateProgressAsync compares the stored Current with the server progress wrapped to the bar
 * size, picks the icons to animate through GetCurrentIcons and waits for the view. A bar that
 * fills stays full for one update before it restarts from the wrapped value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components.ProgressPanel;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot117
{
    class Slot117ProgressPanel : ProgressPanel
    {
        public Slot117ProgressPanel(IProgressPanelView view, List<int> progressIcons)
            : base(view, progressIcons)
        {

        }

        public override async Task<ProgressResult> UpdateProgressAsync(SpinResult spinResult, ProgressiveState progressiveState)
        {
            var result = new ProgressResult();
            List<IconIndex> icons = SpinResultExtensions.FindIcons(spinResult, _progressIcons);
            icons.Sort((a, b) => b.DrawableIndex.CompareTo(a.DrawableIndex));

            var next = progressiveState.currentProgress % progressiveState.progressiveSize;
            List<IconIndex> currentICons; 
            if (Current != progressiveState.progressiveSize)
            {
                // Falling below Current means the bar wrapped. E.g. with size 10, Current 8 and
                // progress 12, next is 2: the bonus is flagged and the bar is shown full at 10
                // instead of 2.
                if (Current > next)
                {
                    result.IsBonus = true;
                    currentICons = GetCurrentIcons(icons, progressiveState.progressiveSize, progressiveState.currentProgress, next, true);
                    Current = progressiveState.progressiveSize;
                }
                else
                {
                    Current = next;
                    currentICons = icons;
                }
            }
            else
            {
                // The bar was shown full last time, so it restarts at next with only that share of
                // the icons.
                currentICons = GetCurrentIcons(icons, progressiveState.progressiveSize, progressiveState.currentProgress, next, false);
                Current = next;
            }

            await _view.IncrementProgress(Current, progressiveState.progressiveSize, progressiveState.coinsPrizePool, currentICons);
            return result;
        }

        /// <summary>
        /// If no icon has DrawableIndex 17, icons are cut by count. With fromBegin the first next
        /// icons are skipped, so 4 icons and next 2 leave 2; otherwise the first next icons are
        /// kept.
        /// </summary>
        private List<IconIndex> GetCurrentIcons(List<IconIndex> icons, int progressiveSize, int currentProgress, int next, bool fromBegin)
        {
            if (!icons.Exists(icon => icon.DrawableIndex == 17))
            {
                if (fromBegin)
                {
                    return icons.Skip(next).ToList();
                }
                else
                {
                    return icons.Take(next).ToList();
                }
            }
            else
            {
                List<IconIndex> iconIndices = new List<IconIndex>();
                if (Current != progressiveSize)
                {
                    // Current still holds its old value because the caller updates it after this
                    // call. E.g. size 10 and Current 3 give a gap of 7, so 7 - 5 + 1 = 3 icons are
                    // taken. A gap of 5 or less keeps only icons[0], which exists because the
                    // DrawableIndex 17 icon was found.
                    var containerWith5Free = progressiveSize - Current;
                    if (containerWith5Free <= 5)
                    {
                        return new List<IconIndex>(){icons[0]};
                    }
                    return icons.Take(containerWith5Free - 5 + 1).ToList();
                }
                else
                {
                    // Walks from the end of the list and adds one icon per unit of next, e.g. 4
                    // icons and next 2 add icons[3] and then icons[2].
                    for (int i = icons.Count - 1; i >= 0; i--)
                    {
                        next--;
                        if (next >=  0) iconIndices.Add(icons[i]);
                    }
                }

                return iconIndices;
            }
        }
    }
}
