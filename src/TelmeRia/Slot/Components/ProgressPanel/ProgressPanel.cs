/*
 * Keeps a progress bar in step with the server's progressive state and reports when a spin has
 * filled it. Current holds what the bar shows. UpdateProgressAsync compares Current with the
 * server progress wrapped by the bar size to choose between filling, advancing and starting over,
 * then passes the target value and the icons to animate to the view. The panel component calls
 * UpdateProgressAsync again after each bonus and relies on Current still being full, because the
 * base Reset only redraws the view and leaves Current unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Components.ProgressPanel
{
    internal class ProgressPanel : ProgressPanel<IProgressPanelView>
    {
        public ProgressPanel(IProgressPanelView view, IList<int> progressIcons)
            : base(view, progressIcons)
        {
        }
    }

    internal class ProgressPanel<TProgressPanelView> : IProgressPanel where TProgressPanelView : IProgressPanelView
    {
        protected readonly TProgressPanelView _view;
        protected readonly IList<int> _progressIcons;

        public int Current { get; protected set; }

        protected virtual bool IsNeedSkipNextIcon => true;

        public ProgressPanel(TProgressPanelView view, IList<int> progressIcons)
        {
            _view = view;
            _progressIcons = progressIcons;
        }

        public virtual void Initialize(ProgressiveState progressiveState, MachineEnvironment machineEnvironment)
        {
            var initParameters = new ProgressPanelViewParameters(machineEnvironment);
            Current = progressiveState.currentProgress;
            _view.Initialize(initParameters);
            _view.InitProgress(Current, progressiveState.progressiveSize, progressiveState.coinsPrizePool);
        }

        public virtual void Reset(int size)
        {
            _view.InitProgress(0, size, 0);
        }

        public virtual async Task<ProgressResult> UpdateProgressAsync(SpinResult spinResult,
            ProgressiveState progressiveState)
        {
            var result = new ProgressResult {IsBonus = false};
            var icons = spinResult.FindIcons(_progressIcons);
            // Worked case: with size 10, Current 8 and currentProgress 13 this gives 3. Since 8 >
            // 3 the bar has wrapped, so this pass reports a bonus, skips the first 3 icons and
            // fills to 10. The pass after the bonus takes 3 icons and sets Current to 3. A
            // progressiveSize of 0 throws DivideByZeroException here.
            var nextProgressValue = progressiveState.currentProgress % progressiveState.progressiveSize;
            if (Current != progressiveState.progressiveSize)
            {
                if (Current > nextProgressValue)
                {
                    result.IsBonus = true;
                    if (IsNeedSkipNextIcon)
                        icons = icons.Skip(nextProgressValue).ToList();
                    Current = progressiveState.progressiveSize;
                }
                else
                {
                    Current = nextProgressValue;
                }
            }
            else
            {
                // The bar is still full from the previous pass, so only the icons that count
                // toward the new cycle are animated, and the bar starts again at the remainder.
                icons = GetIconsToAnimate(icons, nextProgressValue);
                Current = nextProgressValue;
            }

            await _view.IncrementProgress(Current, progressiveState.progressiveSize, progressiveState.coinsPrizePool,
                icons);

            return result;
        }

        /// <summary>
        /// Shows the bar as the bonus left it (Slot135 empties a full one first).
        /// </summary>
        public void BonusFinished(SpinResult spinResult, ProgressiveState progressiveState)
        {
            // Takes currentProgress as it is, without the modulo that UpdateProgressAsync applies.
            Current = progressiveState.currentProgress;
            _view.InitProgress(Current, progressiveState.progressiveSize, progressiveState.coinsPrizePool);
        }

        protected virtual List<IconIndex> GetIconsToAnimate(List<IconIndex> icons, int nextProgressValue)
        {
            return icons.Take(nextProgressValue).ToList();
        }

        public void SkipAnimation()
        {
            _view.Skip();
        }

        public void SetLock(bool value)
        {
            // Passing true hides the panel's view.
            _view.SetActive(!value);
        }
    }
}
