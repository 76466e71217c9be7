/*
 * Read and update contract over challenge data. Challenges are keyed by ChallengeType, and their
 * missions, statuses and machine ids are queried mostly per ChallengesGroup. UpdateChallengeData
 * loads a ChallengesDto, with all groups by default and chest info optional;
 * UpdateChallengeStatuses and UpdateLocalInfo apply a status DTO and local mission progress.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Challenges;
using Slots.Common.API.Model.Collectibles;
// ReSharper disable once CheckNamespace
namespace ZALVETIA.Common.Model.Challenges
{
    public interface IChallengesDataProvider
    {
        /// <summary>
        /// Holds challenges from all groups; GetAvailableChallengesByGroup gives the view for one
        /// group.
        /// </summary>
        IReadOnlyDictionary<ChallengeType, ChallengeInfo> AvailableChallenges { get; }

        bool IsChallengeGroupEnabled(ChallengesGroup group);
        /// <summary>
        /// Both the group and chestInfos are optional, defaulting to All and null.
        /// </summary>
        void UpdateChallengeData(ChallengesDto challengesDto, ChallengesGroup challengesGroup = ChallengesGroup.All, IEnumerable<ChestInfo> chestInfos = null);
        ChallengeCenterInfo GetChallengeCenterInfo(ChallengesGroup challengesGroup);
        Dictionary<ChallengeType, int> GetLockedChallengesByGroup(ChallengesGroup group);
        ChallengeInfo GetChallengeByType(ChallengeType type, ChallengesGroup challengesGroup);
        ChallengeInfo GetChallengeById(int challengeId);
        IReadOnlyDictionary<ChallengeType, ChallengeInfo> GetAvailableChallengesByGroup(ChallengesGroup challengesGroup);
        ChallengeMission GetMission(int challengeId, int missionId, ChallengesGroup challengesGroup);
        List<ChallengeMission> GetChallengeMissions(ChallengeType type, ChallengesGroup challengesGroup);
        /// <summary>
        /// Returns a KeyValuePair, which is a struct, so callers cannot test the result for null.
        /// </summary>
        KeyValuePair<ChallengeType, ChallengeInfo> GetChallengeInfoByMachineId(int gameSubTypeId);
        /// <summary>
        /// missionId is optional, with -1 as its default.
        /// </summary>
        void UpdateLocalInfo(int challengeId, int completedMissions, int missionId = -1);
        void UpdateChallengeStatuses(ChallengeStatusDto statusDto);
        IReadOnlyDictionary<ChallengeType, int> ChallengeStatuses { get; }
        bool IsQuestComplete { get; }

        /// <summary>
        /// Keyed by int machine id, mapping back to the challenge type; this is the reverse
        /// direction of AvailableChallenges.
        /// </summary>
        Dictionary<int, ChallengeType> GetChallengeMachineIds(ChallengesGroup group);
        ChallengesGroup GetChallengesGroupByChallengeType(ChallengeType type);
        ChallengeInfo TryToGetChallengeInfoByPriority();
        /// <summary>
        /// Takes the group and the type of the current challenge, from which the next one is
        /// sought.
        /// </summary>
        ChallengeInfo TryToGetNextChallengeInfoByPriority(ChallengesGroup challengesGroup, ChallengeType challengeType);
        ChallengeMission GetMissionInfoByRuleId(ChallengesGroup challengesGroup, int ruleId);
    }
}
