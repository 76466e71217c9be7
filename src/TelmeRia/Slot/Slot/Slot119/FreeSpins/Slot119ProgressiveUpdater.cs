/*
 * Switches a panel found in the scene by id between the "fs_2" and "default" states, and writes a
 * remaining count into its counter text. The constructor resolves both nodes once, and every later
 * call reuses them. The counter is filled either from a response's progressive state (size minus
 * progress) or from a number given directly.
 */
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot119.FreeSpins
{
    /// <summary>
    /// Drives the free-spin instruction panel and its remaining-count text.
    /// </summary>
    internal class Slot119ProgressiveUpdater {

        /// <summary>
        /// The counter is searched for inside the panel rather than the whole scene.
        /// </summary>
        public Slot119ProgressiveUpdater(Monosyne.Components.GameComponent scene, Slot119ProgressiveStateHelper progressiveStateGetter) {
            _progressiveStateHelper = progressiveStateGetter;
            _fsPanel = scene.FindById<ControlNode>(FsInstructionName);
            _progressiveCounterText = _fsPanel.FindById<AbstractTextRendererNode>("fs_counter_txt");
        }

        /// <summary>
        /// A null response leaves the panel in its current state. For example, during free spins
        /// with progress 7 of 10 and first zone 3, this posts fs_2, while zone 2 or progress 10 of
        /// 10 posts default.
        /// </summary>
        public void UpdateProgressiveCounterVisible(SpinResponse current) {
            if (current == null) {
                return;
            }

            var progressiveState = _progressiveStateHelper.GetProgressiveState(current);
            bool isFs = current.FreeSpins.Count > 0;
            // True while progress is still incomplete, despite the name. The panel shows only
            // during free spins, with progress unfinished, beyond zone 2.
            bool isProgressiveFinish = progressiveState != null && progressiveState.currentProgress < progressiveState.progressiveSize;
            // Assumes ActiveGameZones is not null here.
            bool canShowProgress = current.ActiveGameZones.Count > 0 && current.ActiveGameZones[0] > 2;
            _fsPanel.PostStateMachineEvent(isFs && isProgressiveFinish && canShowProgress ? Fs2 : "default");
        }

        /// <summary>
        /// Posting fs_2 is deferred until the returned action runs in a sequence, so the panel
        /// appears at that point rather than when the action is built.
        /// </summary>
        public AbstractIntervalAction GetShowProgressivePanelAnimation() {
            return new FuncIntervalAction(() => {
                _fsPanel.PostStateMachineEvent(Fs2);
            });
        }

        public void HideProgressivePanel() {
            _fsPanel.PostStateMachineEvent("default");
        }

        /// <summary>
        /// Outside free spins, or without a progressive state, the text keeps its last value.
        /// </summary>
        public virtual void UpdateProgressiveCounter(SpinResponse current) {
            if (current == null || current.FreeSpins.Count == 0) {
                return;
            }
            
            var progress = _progressiveStateHelper.GetProgressiveState(current);
            if (progress == null) {
                return;
            }
            // Shows the remaining count: size 10 with progress 7 shows 3.
            _progressiveCounterText.TextRenderer.Text = (progress.progressiveSize - progress.currentProgress).ToString();
        }

        /// <summary>
        /// The value is shown as given, not subtracted from a size.
        /// </summary>
        public virtual void UpdateProgressiveCounter(int progress) {
            // Negative values are clamped so the counter never shows below 0.
            _progressiveCounterText.TextRenderer.Text = (progress > 0 ? progress : 0).ToString();
        }

        private const string Fs2 = "fs_2";
        private const string FsInstructionName = "fs_instructions";
        
        private readonly ControlNode _fsPanel;
        private readonly AbstractTextRendererNode _progressiveCounterText;
        private readonly Slot119ProgressiveStateHelper _progressiveStateHelper;
    }
}
