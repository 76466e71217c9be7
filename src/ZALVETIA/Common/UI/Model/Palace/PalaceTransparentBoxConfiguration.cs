/*
 * Groups a box id, its SKU rewards and an empty flag, all passed in directly by the caller rather
 * than read from a DTO.
 */
using Slots.Common.RewardsCommon.SkuModel;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceTransparentBoxConfiguration
    {
        public int Id { get; set; }
        public SkuRewards BoxRewards { get; set; }
        public bool Empty { get; set; }

        public PalaceTransparentBoxConfiguration(int id, SkuRewards rewards, bool empty)
        {
            Id = id;
            BoxRewards = rewards;
            Empty = empty;
        }
    }
}
