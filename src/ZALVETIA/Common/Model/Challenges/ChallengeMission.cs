/*
 * Models one mission of a challenge, built from a server Mission record. Reward values fall back
 * to zero when the reward is absent, and the game name is looked up through the slots manager.
 * Progress and the achieved flag can change later, and a bundle reward can be attached after
 * construction. MissionType is filled by deserializing the mission's additional data.
 */
using ZALVETIA.Common.UI.Model.Slot;
using ZALVETIA.Common.UI.UserInterface.Challenges;
using Newtonsoft.Json.Linq;
using Slots.Common.API.Model;
using Slots.Common.API.Model.Challenges;

namespace ZALVETIA.Common.Model.Challenges
{
    public class ChallengeMission
    {
        public int Id { get; }

        public string Name { get; }

        public string Description { get; }

        public double LegacyPoint { get; }

        public double Coins { get; }

        public double Value { get; }

        public double Progress { get; private set; }

        public string ImageUrl { get; }
        
        public int GameSubTypeId { get; }
        
        public string GameSubTypeName { get; }

        /// <summary>
        /// Completion comes from progress, not from Achieved, so the two can disagree until
        /// SetCompleteState sets both.
        /// </summary>
        public bool IsCompleted => Progress >= Value;

        public bool Achieved { get; private set; }

        public MissionType MissionType { get; }

        public int RuleId { get; }
        
        public MissionTypeId MissionTypeId;
        
        public long BundleId { get; }
        
        public IChallengeBundleReward BundleReward { get; private set; }
        
        public ChallengeMission(Mission mission, ISlotsManager slotsManager)
        {
            Id = mission.id;
            Description = mission.description;
            Name = mission.name;
            LegacyPoint = mission.reward?.legacy_points ?? default;
            Coins = mission.reward?.coins ?? default;
            Progress = mission.progress;
            Value = mission.value;
            ImageUrl = mission.image_url;
            GameSubTypeId = mission.machine_id.GetValueOrDefault();
            Achieved = mission.achieved;
            RuleId = mission.rule_Id;
            MissionTypeId = mission.mission_type_id;
            BundleId = mission.reward?.bundle_id ?? default;

            // The name lookup runs only when a root game exists and the machine id is non-zero.
            // Otherwise GameSubTypeName stays null, while a lookup that finds no game gives an
            // empty string.
            if (slotsManager.RootGame != null && GameSubTypeId != default(int))
            {
                GameSubTypeName = slotsManager.GetGameInfo(GameSubTypeId)?.gameSubTypeName ?? string.Empty;
            }

            if (mission.additional_data != null)
            {
                // Converts the additional data to its string form and parses it with Json.NET to
                // fill MissionType. With no additional data, MissionType stays null.
                MissionType = JToken.Parse(mission.additional_data.ToString()).ToObject<MissionType>();
            }
        }

        public void SetCompleteState()
        {
            // Setting progress to the target makes IsCompleted true together with Achieved.
            Progress = Value;
            Achieved = true;
        }

        /// <summary>
        /// Replaces progress without clamping; a value above Value still reads as completed.
        /// </summary>
        public void UpdateProgress(double progress) => 
            Progress = progress;
        
        public void UpdateBundleReward(IChallengeBundleReward reward) => BundleReward = reward;
    }

    public class MissionAdditionalData
    {
        public System.Collections.Generic.IList<int> balls;
    }

    public class MissionType
    {
        public string Type { get; set; }
    }
}
