/*
 * Describes whether a collectible set is complete. Every value except IsJustCollected is fixed at
 * construction; IsJustCollected starts false and can be set afterwards.
 */
namespace ZALVETIA.Common.Model.Collectibles.Models
{
    public class CollectedGroupInfo
    {
        public int SetId { get; }
        public bool IsGroupCollected { get; }
        public bool IsJustCollected { get; set; }
        public string VideoUrl { get; }
        public int TotalCardCount { get; }

        public CollectedGroupInfo(int setId, bool isCollected, string videoUrl, int totalCardCount)
        {
            SetId = setId;
            IsGroupCollected = isCollected;
            VideoUrl = videoUrl;
            TotalCardCount = totalCardCount;
        }
    }
}
