/*
 * Message-kind codes and a start-year constant for the challenge showroom; the error kind is −1
 * and the information kind 0.
 */
namespace ZALVETIA.Common.Model.UserCenter.ChallengeShowroom
{
    public static class ShowroomConstants
    {
        public const int ErrorMessageKind = -1;
        public const int InformationMessageKind = 0;

        public const int RewardFeatureStartedYear = 2017;
    }
}
