/*
 * Immutable event message reporting that a mission of a challenge finished. It carries the
 * challenge id, the mission id, the challenge's new completed-mission count and the mission's type
 * id.
 */
namespace ZALVETIA.Common.Model.Challenges.Event
{
    public class ChallengeMissionCompleteEvent
    {
        public int ChallengeId { get; }
        public int MissionId { get; }
        public int CompletedMissions { get; }
        public int MissionsTypeId { get; }

        public ChallengeMissionCompleteEvent(int challengeId, int missionId, int completedMissions, int missionTypeId)
        {
            ChallengeId = challengeId;
            MissionId = missionId;
            CompletedMissions = completedMissions;
            MissionsTypeId = missionTypeId;
        }
    }
}
