/*
 * Progress bar for the tiered tiles feature, driving three nodes under the progress bar holder.
 * The holder switches between dimmed and default, a tier indicator wrapped in one level item shows
 * the tier, and a tier animation node plays hit and win. Initialize must run before any other
 * member, since it assigns every field.
 */
using TelmeRia.Slot.Slot.Slot154.BreakingTiles;
using Monosyne.Components;
using System.Threading.Tasks;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot171.BreakingTiles
{
    internal class Slot171ProgressBarItem : IProgressBarItemWithLevel
    {
        private const string ProgressBarHolder = "progress_bar_holder";
        private const string TargetHolder = "target_holder";

        private ILevelItemWithLevel _levelItem;
        private ControlNode _levelIndicator;
        private ControlNode _progressHolder;
        private ControlNode _tierAnimObject;

        public void Initialize(GameComponent gameScene, ISoundPlayerWrapper sound)
        {
            _progressHolder = gameScene.FindById<ControlNode>(ProgressBarHolder);
            _levelIndicator = _progressHolder.FindById<ControlNode>("tier");
            _tierAnimObject = _progressHolder.FindById<ControlNode>("tierAnim");
            // Only one level item exists, at index 0, and GetLevel returns it for any index.
            _levelItem = new Slot171LevelItem(_levelIndicator, sound, 0,
                _progressHolder.FindById<ContainerNode>(TargetHolder));
        }

        /// <summary>
        /// The count is ignored; restoring has no visible effect here.
        /// </summary>
        public void Restore(int count)
        {
        }

        public ILevelItem GetLevel(int index)
        {
            return _levelItem;
        }

        /// <summary>
        /// The isFeatureOn argument is ignored, and hiding dims the holder just as Lock does.
        /// </summary>
        public void Hide(bool isFeatureOn)
        {
            _progressHolder.PostStateMachineEvent("dimmed");
        }

        public void Show()
        {
            _progressHolder.PostStateMachineEvent("default");
        }

        public void Lock()
        {
            _progressHolder.PostStateMachineEvent("dimmed");
        }

        public void Unlock()
        {
            Show();
        }

        public void Reset()
        {
            Show();
        }

        public void OnBreak()
        {
            // The returned task is dropped, so a break does not wait for the hit animation.
            // WinAsync returns its task so callers can wait for the win animation.
            _tierAnimObject.PostStateMachineEventAsync("hit");
        }

        public Task WinAsync()
        {
            return _tierAnimObject.PostStateMachineEventAsync("win");
        }

        public void SetLevel(int level)
        {
            _levelItem.SetLevel(level);
        }
    }
}
