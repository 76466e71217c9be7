/*
 * Group content for badge sets that raises an int-carrying change event and can switch its
 * navigation off and on.
 */
using System;
using ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom.GroupByYear;

namespace ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom.Badges
{
    public interface IBadgeSetContainer : IGroupContent
    {
        event Action<int> BadgeSetChanged;

        void DisableNavigation();
        void EnableNavigation();
    }
}
