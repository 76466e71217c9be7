/*
 * Holds two tab enums, one for rewards and one for badge categories; in each, the first member is
 * 0 and so the default.
 */
namespace ZALVETIA.Common.Model.UserCenter.ChallengeShowroom
{
    public enum RewardsTabType
    {
        Medals,
        Badges
    }

    public enum BadgesTabType
    {
        Daily,
        Explorer,
        Power,
        Master,
        Special
    }
}
