/*
 * Immutable progress state for two slots, each with a progress value and enabled and visible
 * flags, plus shared empty instances for both types.
 */
namespace ZALVETIA.Common.UI.Model.Progress
{
    public class ProgressInfo
    {
        public SlotProgress Slot1Progress { get; }
        public SlotProgress Slot2Progress { get; }
        /// <summary>
        /// Both slots point at the one SlotProgress.EmptyProgress instance, which can be shared
        /// because every property is get-only.
        /// </summary>
        public static readonly ProgressInfo EmptyProgress = new ProgressInfo(SlotProgress.EmptyProgress, SlotProgress.EmptyProgress);
        
        public ProgressInfo(SlotProgress slot1Progress, SlotProgress slot2Progress)
        {
            Slot1Progress = slot1Progress;
            Slot2Progress = slot2Progress;
        }
    }
    
    public class SlotProgress
    {
        /// <summary>
        /// The empty progress has zero progress and is disabled and hidden.
        /// </summary>
        public static readonly SlotProgress EmptyProgress = new SlotProgress(0, false, false);
        public int Progress { get; } 
        public bool IsEnabled { get; }
        public bool IsVisible { get; }

        public SlotProgress(int progress, bool isEnabled, bool isVisible)
        {
            Progress = progress;
            IsEnabled = isEnabled;
            IsVisible = isVisible;
        }
    }
}
