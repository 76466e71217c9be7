/*
 * Pairs an integer XP Multiplier with its duration, given in minutes as a long.
 */
namespace Slots.Common.API.Model.SkuData
{
    public class XpMultiplierSkuData
    {
        public long DurationInMins { get; set; }
        public int Multiplier { get; set; }
    }
}
