/*
 * Holds the challenge center data in one read-only object: challenge details per type, mission
 * lists per type, and the lock-button entries.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Challenges;

namespace ZALVETIA.Common.Model.Challenges
{
    public class ChallengeCenterInfo
    {
        public IReadOnlyDictionary<ChallengeType, ChallengeInfo> ChallengesInfo { get; }
        
        public IReadOnlyDictionary<ChallengeType, List<ChallengeMission>> MissionsInfo { get; }
        
        public List<ChallengeLockButtonInfo> LockButtonInfo { get; }

        /// <summary>
        /// Keeps the given references as they are, with no copy and no null check, so later changes
        /// to the caller's collections show through.
        /// </summary>
        public ChallengeCenterInfo(IReadOnlyDictionary<ChallengeType, ChallengeInfo> challengesInfo,
            IReadOnlyDictionary<ChallengeType, List<ChallengeMission>> missionsInfo,
            List<ChallengeLockButtonInfo> lockButtonInfo)
        {
            ChallengesInfo = challengesInfo;
            MissionsInfo = missionsInfo;
            LockButtonInfo = lockButtonInfo;
        }
    }
}
