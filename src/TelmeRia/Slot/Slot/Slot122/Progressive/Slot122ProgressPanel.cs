/*
 * Advances a progress bar from each spin's progressive state and collects the visible progress
 * symbols for the view to animate. When progress wraps past the progressive size, the result is
 * flagged as a bonus, the view animates a full bar, and the bar then resets to zero.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components.ProgressPanel;
using Monosyne;
using Slots.Common.API.Model.Machine;
using SpinResult = Slots.Common.API.Model.Machine.SpinResult;

namespace TelmeRia.Slot.Slot.Slot122.Progressive
{
    internal class Slot122ProgressPanel : ProgressPanel
    {
        private readonly List<List<int>> _progressArrays;
        private readonly List<Vector2D> _reelOffsets;

        public Slot122ProgressPanel(IProgressPanelView view, List<List<int>> progressArrays, List<Vector2D> reelOffsets)
            : base(view, progressArrays[0]) { _reelOffsets = reelOffsets; _progressArrays = progressArrays; }

        public IProgressPanelView View { get { return _view; } }

        public override async Task<ProgressResult> UpdateProgressAsync(SpinResult spinResult, ProgressiveState progressiveState)
        {
            var result = new ProgressResult();

            var progressIcons = FindIcons(spinResult);

            // Example: with size 10, the bar at 8 and progress 12, next is 2; since 8 > 2, the bar
            // shows 10 and then drops to 0.
            var next = progressiveState.currentProgress % progressiveState.progressiveSize;
            if (Current > next)
            {
                result.IsBonus = true;
                Current = progressiveState.progressiveSize;
            }
            else
            {
                Current = next;
            }

            await _view.IncrementProgress(Current, progressiveState.progressiveSize, progressiveState.coinsPrizePool, progressIcons);

            // In the bonus branch Current now equals the size, which exceeds next, so the bar is
            // reset only after the animation has run.
            if (Current > next)
            {
                Current = 0;
            }

            return result;
        }

        private List<IconIndex> FindIcons(SpinResult spinResult)
        {
            var icons = new List<IconIndex>();
            var view = spinResult.viewReels;
            for (var row = 0; row < view.Count; row++)
            {
                for (var reel = 0; reel < view[row].Count; reel++)
                {
                    var currentSymbol = view[row][reel];
                    // A symbol listed in several progress arrays yields one icon per array, each
                    // shifted by that array's offset.
                    for (var i = 0; i < _progressArrays.Count; i++)
                    {
                        if (_progressArrays[i].Contains(currentSymbol))
                        {
                            var offset = _reelOffsets[i];
                            icons.Add(new IconIndex(reel + (int)offset.X, row + (int)offset.Y, currentSymbol, true));
                        }
                    }
                }
            }

            return icons;
        }
    }
}
