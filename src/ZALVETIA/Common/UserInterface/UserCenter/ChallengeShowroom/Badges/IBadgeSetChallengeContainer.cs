/*
 * Extends the grouped challenge container with an int-carrying badge set change event and a way to
 * add badge group containers.
 */
using System;
using ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom.GroupByYear;

namespace ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom.Badges
{
    public interface IBadgeSetChallengeContainer : IGroupChallengeContainer
    {
        event Action<int> BadgeSetChanged;

        void AddNewBadgeSetContainer(IBadgeGroupContainer newBadgeSetContainer);
    }
}
