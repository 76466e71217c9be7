using Slots.Common.API.Model.Challenges;

namespace ZALVETIA.Common.Model.Challenges.Event
{
    /// <summary>
    /// Event wich triggers when should open tutorial
    /// </summary>
    public class ChallengeShowTutorialEvent
    {
        public ChallengesGroup ChallengesGroup { get; }

        public ChallengeShowTutorialEvent(ChallengesGroup @group)
        {
            // The group is stored as given, with no check against known groups.
            ChallengesGroup = group;
        }
    }
}
