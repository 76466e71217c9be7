/*
 * Builds a client-side challenge model from a server Challenge record. It copies scalar fields,
 * wraps the reward with the promo multiplier and chest info, and turns the relative remaining time
 * into an absolute UTC date. It parses the group and type strings into enums with fallback values,
 * then builds the mission and score lists. After construction, only the completed-mission count
 * and each mission's completion state can change, through UpdateChallengeProgress and
 * SetMissionComplete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALVETIA.Common.UI.Model.Slot;
using ZALVETIA.Common.Utils;
using Monosyne.Ext;
using Slots.Common.API.Model.Challenges;
using Slots.Common.API.Model.Collectibles;

namespace ZALVETIA.Common.Model.Challenges
{
    public class ChallengeInfo
    {
        public int ChallengeId { get; }

        public ChallengesGroup Group { get; }
        
        public string Name { get; }

        public string Description { get; }

        public int MissionsToComplete { get; }

        public int CompletedMissions { get; private set; }

        public long RemainingTime { get; }
        
        public DateTime? DateRemaining { get; }
        
        public long CompletedTime { get; }

        public List<ChallengeMission> Mission { get; } = new List<ChallengeMission>();

        public int LinkedToMachineId { get; }

        public ChallengeType Type { get; }

        public ChallengeReward Reward { get; }

        public IList<ChallengeScoresData> ScoresData { get; } = new List<ChallengeScoresData>();

        public bool HasMission => Mission.Count > 0;

        /// <summary>
        /// A challenge counts as complete once CompletedMissions reaches MissionsToComplete, so one
        /// with MissionsToComplete at 0 is complete from the start.
        /// </summary>
        public bool IsCompleted => CompletedMissions >= MissionsToComplete;

        /// <summary>
        /// Only an exact zero counts as expired; a negative remaining time does not.
        /// </summary>
        public bool IsExpired => RemainingTime == 0;

        public long EndTimestamp { get; }
        
        public long AssetId { get; }

        public ChallengeInfo(Challenge challenge, int promoMultiplier, ISlotsManager slotsManager, ChestInfo chestInfo)
        {
            ChallengeId = challenge.id;
            Name = challenge.name;
            Description = challenge.description;
            Reward = new ChallengeReward(challenge.reward, promoMultiplier, chestInfo);
            CompletedMissions = challenge.completed_missions;
            MissionsToComplete = challenge.missions_to_complete;
            RemainingTime = challenge.remaining_time;
            var timeSpan = TimeSpan.FromSeconds(challenge.remaining_time);
            // Remaining time is in seconds. Zero or less gives no date; otherwise the date is now
            // plus that span, so 90 gives UtcNow plus 1.5 minutes. The date is fixed here and is
            // not refreshed later.
            DateRemaining = timeSpan.Ticks <= 0 ? (DateTime?) null : DateTime.UtcNow + timeSpan;
            EndTimestamp = challenge.end_ts;
            CompletedTime = challenge.completed_time;
            // Dungeon is passed as the default value for this parse.
            Group = challenge.group.ParseValuedEnum(ChallengesGroup.Dungeon);
            LinkedToMachineId = challenge.linked_to_machine_id.GetValueOrDefault();
            Type = challenge.type.ParseValuedEnum(ChallengeType.Undefined);
            AssetId = challenge.asset_id.GetValueOrDefault();

            // A null missions list leaves Mission empty, so HasMission is false.
            if (challenge.missions != null)
            {
                foreach (var missionDataAsset in challenge.missions)
                {
                    Mission.Add(new ChallengeMission(missionDataAsset, slotsManager));
                }
            }

            // Scores are read only when both additional_data and its TypeScores are present;
            // otherwise ScoresData stays empty.
            if (challenge.additional_data?.TypeScores != null)
            {
                foreach (var typeScore in challenge.additional_data.TypeScores)
                {
                    ScoresData.Add(new ChallengeScoresData(typeScore));
                }
            }
        }

        /// <summary>
        /// Overwrites the count instead of adding to it, so callers must pass the new total.
        /// </summary>
        public void UpdateChallengeProgress(int completedMissions) => 
            CompletedMissions = completedMissions;

        /// <summary>
        /// An unknown mission id is ignored, and when ids repeat only the first match is marked.
        /// </summary>
        public void SetMissionComplete(int missionId) => 
            Mission.FirstOrDefault(m => m.Id == missionId)?.SetCompleteState();
    }
}
