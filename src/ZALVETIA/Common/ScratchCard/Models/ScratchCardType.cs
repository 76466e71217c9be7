/*
 * Scratch card types with Value strings; UNKNOWN has no Value attribute and, as the last member,
 * is 3.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.ScratchCard.Models
{
    public enum ScratchCardType
    {
        [Value("Silver")] SILVER,
        [Value("Golden")] GOLD,
        [Value("Diamond")] DIAMOND,
        UNKNOWN
    }
}
