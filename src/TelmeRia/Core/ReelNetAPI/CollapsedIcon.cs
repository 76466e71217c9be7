namespace TelmeRia.Core.ReelNetAPI
{
    /// <summary>
    /// An icon that collapsed in the spin before (SpinResponse.PreviousCollapsedIcons): its position on the
    /// reels, as a win line's icon index (StartGameRequestorComponent turns them into one extra win line).
    /// </summary>
    public class CollapsedIcon
    {
        public int positionOnReel;
    }
}
