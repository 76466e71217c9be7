/*
 * Extends a year group container with the index of the badge set it holds.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using ZALVETIA.Common.UserInterface.Factory;
using ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom.GroupByYear;

namespace ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom.Badges
{
    public interface IBadgeGroupContainer : IGroupContainer
    {
        int BadgeSetIndex { get; }
    }
}
