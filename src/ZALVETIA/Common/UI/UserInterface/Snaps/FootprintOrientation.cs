/*
 * Footprint sides, with Left as 0 and Right as 1.
 */
namespace ZALVETIA.Common.UI.UserInterface.Snaps
{
    public enum FootprintOrientation
    {
        Left = 0,
        Right = 1
    }
}
