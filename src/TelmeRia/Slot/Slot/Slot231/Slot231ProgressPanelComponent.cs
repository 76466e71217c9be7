/*
 * Refreshes a progress bar and a points label from the progressive state of the provider's current
 * response. Two paths reach the same update. One is the InitGame state's ParamedEntered event,
 * hooked up in Subscribe. The other is Run, called as a runner component. Initialize must run
 * before either, because it looks up the bar and label nodes. The event handler ignores its
 * current and previous arguments and reads the provider instead.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot231.DataProvider;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.Machine;
using ReelNetAPI = TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core;
using ReelNetApiFreeSpinMode = TelmeRia.Core.ReelNetAPI.FreeSpinMode;

namespace TelmeRia.Slot.Slot.Slot231
{
    /// <summary>
    /// Shows progressive progress as a bar fraction and "current/size" text, updated on game init
    /// and on each run.
    /// </summary>
    public class Slot231ProgressPanelComponent : SlotComponent, Components.IRunnerComponent
    {
        private readonly ISlot231ResponseProvider _responseProvider;
        private ProgressBarNode _progressBar;
        private AbstractTextRendererNode _pointsText;

        public Slot231ProgressPanelComponent(ISlot231ResponseProvider responseProvider)
        {
            _responseProvider = responseProvider;
        }

        public override void Initialize()
        {
            base.Initialize();
            var featurePanel = MachineEnvironment.SlotScene.FindById<AbstractNode>("feature_panel");
            // The bar is searched under the feature panel, while the points text is searched from
            // the whole slot scene.
            _progressBar = featurePanel.FindById<ProgressBarNode>("progress");
            _pointsText = MachineEnvironment.SlotScene.FindById<AbstractTextRendererNode>("points_txt");
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntered += InitGameParamedEntered;
        }

        public override void Unsubscribe()
        {
            // The null check lets Unsubscribe run when no state machine was ever set, and base
            // unsubscribing still happens.
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= InitGameParamedEntered;
            }

            base.Unsubscribe();
        }
        
        private void InitGameParamedEntered(SpinResponse current, SpinResponse previous)
        {
            UpdateProgress();
        }

        /// <summary>
        /// The awaiter is never given a reference or released, so anything waiting on it is not
        /// held up here.
        /// </summary>
        public void Run(Awaiter<bool> awaiter)
        {
            UpdateProgress();
        }

        private void UpdateProgress()
        {
            // One read of the progressive state feeds both the bar and the text, so the two show
            // the same snapshot.
            var progressive = _responseProvider.Current.Progressive;
            _progressBar.Numeric.Value = GetCurrentProgressBarValue(progressive);
            _pointsText.TextRenderer.Text = GetText(progressive);
        }

        /// <summary>
        /// The text clamps current to size (for example 12/10 shows "10/10"), but the bar value
        /// below is not clamped.
        /// </summary>
        private string GetText(ProgressiveState progressive)
        {
            var current = progressive.currentProgress;
            if (current > progressive.progressiveSize)
            {
                current = progressive.progressiveSize;
            }

            return $"{current}/{progressive.progressiveSize}";
        }

        /// <summary>
        /// Integer division is avoided by the float cast, for example 3/10 = 0.3. Size must be
        /// non-zero.
        /// </summary>
        private float GetCurrentProgressBarValue(ProgressiveState state)
        {
            return (float) state.currentProgress / state.progressiveSize;
        }
    }
}
