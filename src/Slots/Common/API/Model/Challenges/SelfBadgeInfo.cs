/*
 * A badge the user holds, typed by ChallengeType, with two image URLs, a reward amount and a
 * timestamp.
 */
namespace Slots.Common.API.Model.Challenges
{
    public class SelfBadgeInfo
    {
        public ChallengeType Type { get; set; }
        public int Id { get; set; }
        public string ImageUrl { get; set; }
        public string LargeImageUrl { get; set; }
        public long Reward { get; set; }
        public long Timestamp { get; set; }
    }
}
