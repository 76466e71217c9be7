/*
 * Groups the badges of one challenge type, together with a count and the image URL of the last
 * badge.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Challenges
{
    public class UserBadgesGroupInfo
    {
        public List<UserBadgeInfo> badges { get; set; }
        public ChallengeType challenge_type { get; set; }
        public int count { get; set; }
        public string last_badge_image_url { get; set; }
    }
}
