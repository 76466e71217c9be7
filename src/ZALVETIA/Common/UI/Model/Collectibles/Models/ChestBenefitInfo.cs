/*
 * Immutable description of one chest's benefit, built either directly or from an API ChestInfo
 * through FromChestInfo, with every value fixed at construction.
 */
using Slots.Common.API.Model.Collectibles;

namespace ZALVETIA.Common.UI.Model.Collectibles.Models
{
    public class ChestBenefitInfo
    {
        /// <summary>
        /// Copies five fields from the API chest; PageAttributeId is not passed, so instances built
        /// this way always carry the default 0.
        /// </summary>
        public static ChestBenefitInfo FromChestInfo(ChestInfo chestInfo)
        {
            return new ChestBenefitInfo(
                chestInfo.Rareness, 
                chestInfo.Count,
                chestInfo.TotalCount,
                chestInfo.Type, 
                chestInfo.Name);
        }

        /// <summary>
        /// pageAttributeId is optional and defaults to 0 when a caller omits it.
        /// </summary>
        public ChestBenefitInfo(int rareness, int count, int totalCount, int chestTypeId, string chestName, int pageAttributeId = 0)
        {
            Rareness = rareness;
            Count = count;
            TotalCount = totalCount;
            ChestTypeId = chestTypeId;
            ChestName = chestName;
            PageAttributeId = pageAttributeId;
        }

        public int Rareness { get; }
        
        public int Count { get; }

        public int TotalCount { get; }

        public int ChestTypeId { get; }

        public string ChestName { get; }

        public int PageAttributeId { get; }
    }
}
