namespace TelmeRia.Slot.SlotCommon.BigVideo
{
    /// <summary>
    /// Shows the big video of an icon on the reels for BigVideoActivator: the video is the scene at the given
    /// path, placed on the icon's cell.
    /// </summary>
    public interface IBigVideoActivatorView
    {
        void Start(int reelNum, int iconPosition, string scenePath);

        float AnimationDuration(int reelNum, int iconPosition, string scenePath);

        void Stop();

        void UnLoadVideoScene();
    }
}
