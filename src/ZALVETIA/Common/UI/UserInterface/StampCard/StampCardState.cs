/*
 * Stamp card display states numbered 0 to 3, with Empty first.
 */
namespace ZALVETIA.Common.UI.UserInterface.StampCard
{
    public enum StampCardState
    {
        Empty = 0,
        Shown = 1,
        Anim = 2,
        Coins = 3
    }
}
