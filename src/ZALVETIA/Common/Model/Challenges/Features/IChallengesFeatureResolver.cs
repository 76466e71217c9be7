/*
 * Lets callers ask whether a challenge popup feature, the challenge-complete or mission-complete
 * popup, is available for a given challenges group.
 */
using Slots.Common.API.Model.Challenges;

namespace ZALVETIA.Common.Model.Challenges.Features
{
    public enum ChallengesFeature
    {
        ChallengeCompletePopup,
        MissionCompletePopup
    }
    
    public interface IChallengesFeatureResolver
    {
        bool IsFeatureAvailable(ChallengesFeature feature, ChallengesGroup group);
    }
}
