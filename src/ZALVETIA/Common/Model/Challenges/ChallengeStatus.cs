/*
 * Holds a challenge type name with its completed count; its only constructor copies both from
 * another ChallengeStatus.
 */
namespace ZALVETIA.Common.Model.Challenges
{
    public class ChallengeStatus
    {
        public int CompletedCount { get; }

        public string TypeName { get; }

        public ChallengeStatus(ChallengeStatus status)
        {
            TypeName = status.TypeName;
            CompletedCount = status.CompletedCount;
        }
    }
}
