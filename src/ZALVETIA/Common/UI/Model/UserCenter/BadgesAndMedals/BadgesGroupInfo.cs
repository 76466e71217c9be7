/*
 * Immutable summary of one challenge type's badges: type, count, latest image URL and the badges
 * themselves.
 */
namespace ZALVETIA.Common.UI.Model.UserCenter.BadgesAndMedals
{
    using System.Collections.Generic;
    using System.Linq;
    using Slots.Common.API.Model.Challenges;
    using ZALVETIA.Common.Model.UserCenter.BadgesAndMedals;

    public class BadgesGroupInfo
    {
        public ChallengeType Type { get; }

        public int Count { get; }

        public string LastImageUrl { get; }

        public IReadOnlyCollection<BadgeInfo> Badges { get; }

        public BadgesGroupInfo(ChallengeType type, int count, string lastImageUrl, IEnumerable<BadgeInfo> badges)
        {
            Type = type;
            Count = count;
            LastImageUrl = lastImageUrl;
            // Copied into a list so the sequence is enumerated once; Count is passed in and is not
            // derived from this list, so the two can differ.
            Badges = badges.ToList();
        }
    }
}
