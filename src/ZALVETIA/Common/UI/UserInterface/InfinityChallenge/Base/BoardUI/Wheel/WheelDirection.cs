/*
 * Left is 1 and Right is -1, so casting gives opposite signs.
 */
namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.Wheel
{
    public enum WheelDirection
    {
        Left   = 1,
        Right  = -1
    }
}
