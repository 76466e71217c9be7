/*
 * Mutable event message pairing a mission whose progress changed with its challenge group.
 */
using Slots.Common.API.Model.Challenges;

namespace ZALVETIA.Common.Model.Challenges.Event
{
    public class ChallengeMissionProgressEvent
    {
        public ChallengesGroup ChallengesGroup { get; set; }
        public ChallengeMission ChallengeMission { get; set; }
    }
}
