/*
 * Adds display data for a collectibles group to the collected-set state: name, image, description,
 * group id and the collected and new card counts.
 */
namespace ZALVETIA.Common.Model.Collectibles.Models
{
    public class CollectiblesGroupInfo : CollectedGroupInfo
    {
        public int CollectedCardCount { get; }
        public string SetName { get; }
        public int NewCardsCount { get; }
        public string ImageUrl { get; }
        public string Description { get; }
        public int GroupId { get; }

        /// <summary>
        /// Passes set id, collected flag, video URL and total card count to the base and keeps the
        /// rest. The parameter order differs from the base constructor, so callers must match names
        /// carefully.
        /// </summary>
        public CollectiblesGroupInfo(int collectedCardCount, string setName, int setId,
            bool isGroupCollected, string imageUrl, string description, string videoUrl, int newCardsCount, int totalCardCount, int groupId) : base(setId, isGroupCollected, videoUrl, totalCardCount)
        {
            CollectedCardCount = collectedCardCount;
            SetName = setName;
            ImageUrl = imageUrl;
            Description = description;
            NewCardsCount = newCardsCount;
            GroupId = groupId;
        }
    }
}
