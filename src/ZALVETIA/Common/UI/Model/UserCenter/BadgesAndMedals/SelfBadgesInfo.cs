/*
 * Two ways of building the same grouped badge view. SelfBadgesInfo groups a flat badge array by
 * type and computes each group's count and latest image itself. UserBadgesInfo takes groups that
 * already carry their count and last image URL.
 */
namespace ZALVETIA.Common.UI.Model.UserCenter.BadgesAndMedals
{
    using System.Collections.Generic;
    using System.Linq;
    using Slots.Common.API.Model.Challenges;
    using ZALVETIA.Common.Model.UserCenter.BadgesAndMedals;

    public class SelfBadgesInfo : IBadgesInfo
    {
        public IReadOnlyCollection<BadgesGroupInfo> BadgesGroups { get; }

        public SelfBadgesInfo(SelfBadgeInfo[] selfBadges)
        {
            // Groups keep the order in which each type first appears. Example: badges of one type
            // with Ids 3, 7 and 5 give count 3 and the image URL of Id 7, the highest.
            BadgesGroups = selfBadges
                .GroupBy(badgeInfo => badgeInfo.Type)
                .Select(badgeInfo => new BadgesGroupInfo(
                            badgeInfo.Key,
                            badgeInfo.Count(),
                            badgeInfo.OrderBy(badge => badge.Id).Last().ImageUrl,
                            badgeInfo.Select(badge =>
                                new BadgeInfo(badge.Id, badge.ImageUrl, badge.LargeImageUrl, badge.Reward, badge.Timestamp))))
                .ToList();
        }
    }

    public class UserBadgesInfo : IBadgesInfo
    {
        public IReadOnlyCollection<BadgesGroupInfo> BadgesGroups { get; }

        public UserBadgesInfo(IEnumerable<UserBadgesGroupInfo> userBadges)
        {
            // Count and last image URL are taken as given, and unlike the self path no reward or
            // timestamp is passed to BadgeInfo.
            BadgesGroups = userBadges.Select(badgeGroup =>
                        new BadgesGroupInfo(
                            badgeGroup.challenge_type,
                            badgeGroup.count,
                            badgeGroup.last_badge_image_url,
                            badgeGroup.badges.Select(badge =>
                                new BadgeInfo(badge.id, badge.image_url, badge.large_image_url))))
                .ToList();
        }
    }
}
