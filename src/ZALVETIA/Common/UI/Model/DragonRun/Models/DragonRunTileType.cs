/*
 * Tile kinds on a Dragon Run board, named in upper snake case with no Value strings.
 */
namespace ZALVETIA.Common.UI.Model.DragonRun.Models
{
    public enum DragonRunTileType
    {
        OH_NO,
        SHIELD,
        MILESTONE_SACK,
        ROUND_SACK,
        COIN,
        REWARD
    }
}
