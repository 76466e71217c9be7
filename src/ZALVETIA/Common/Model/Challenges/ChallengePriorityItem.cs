/*
 * Mutable pair of a challenge group and a challenge type.
 */
using Slots.Common.API.Model.Challenges;

namespace ZALVETIA.Common.Model.Challenges
{
    public class ChallengePriorityItem
    {
        public ChallengesGroup ChallengesGroup{ get; set; }

        public ChallengeType ChallengeType { get; set; }
    }
}
