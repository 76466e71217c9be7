/*
 * Three scratch card collect outcomes; ERROR is 0, the default.
 */
namespace ZALVETIA.Common.ScratchCard.Models
{
    public enum ScratchCardCollectStatus
    {
        ERROR,
        RECOVERED,
        REWARDED
    }
}
