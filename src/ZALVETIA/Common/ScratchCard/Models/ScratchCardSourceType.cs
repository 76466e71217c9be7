/*
 * Scratch card sources; UNKNOWN is last, so its value is 4, not 0.
 */
namespace ZALVETIA.Common.ScratchCard.Models
{
    public enum ScratchCardSourceType
    {
        PROGRESSION_PATH_REWARD,
        POWER_CHASE,
        COLLECTIBLES_BINGO,
        STAR_SHOP_SERVICE,
        UNKNOWN
    }
}
