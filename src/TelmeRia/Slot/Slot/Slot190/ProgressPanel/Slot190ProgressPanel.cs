/*
 * Drives the progress panel for one progressive state. Initialize and ChangeLevel record the
 * current progress, rebuild the converter's checkpoint context and send the converted snapshot to
 * the view. Each spin then animates the collected progress icons and reports a bonus when the
 * bonus flag meets a full meter. Later spins measure their increment against the stored Current,
 * so ChangeLevel must run before UpdateProgressAsync.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Components.ProgressPanel;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot190.ProgressPanel
{
    internal class Slot190ProgressPanel : Components.ProgressPanel.ProgressPanel<Slot190ProgressPanelView>
    {
        private readonly Slot190ProgressiveStateConverter _converter;

        public Slot190ProgressPanel(Slot190ProgressPanelView view, List<int> progressIcons, Slot190ProgressiveStateConverter converter)
            : base(view, progressIcons)
        {
            _converter = converter;
        }

        public override void Initialize(ProgressiveState state, MachineEnvironment machineEnvironment)
        {
            var parameters = new ProgressPanelViewParameters(machineEnvironment);
            _view.Initialize(parameters);
            ChangeLevel(state);
        }

        public void ChangeLevel(ProgressiveState state)
        {
            Current = state.currentProgress;
            // SetProgressContext must run before Convert, because Convert looks up points in the
            // context it builds.
            _converter.SetProgressContext(state);
            _view.InitProgress(_converter.Convert(state));
        }

        public override Task<ProgressResult> UpdateProgressAsync(SpinResult spinResult, ProgressiveState state)
        {
            var result = new ProgressResult();
            // On a full meter with a bonus, Current is left unchanged and the result is returned
            // only after the view animation ends.
            if (spinResult.bonus && state.currentProgress == state.progressiveSize)
            {
                result.IsBonus = true;
                return _view.IncrementProgress(_converter.Convert(state, spinResult.FindIcons(_progressIcons)))
                    .ContinueWith(t => result);
            }
            
            var increment = state.currentProgress - Current;
            Current = state.currentProgress;

            var icons = spinResult.FindIcons(_progressIcons);
            // For example, progress 12 after 12 with no icons animates nothing and completes at
            // once.
            if (increment == 0 && icons.Count == 0)
            {
                return Task.FromResult(result);
            }
            return _view.IncrementProgress(_converter.Convert(state, icons))
                .ContinueWith(t => result);
        }
    }
}
