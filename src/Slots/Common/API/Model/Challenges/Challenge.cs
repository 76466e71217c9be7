/*
 * One challenge with snake_case properties: its missions and how many of them must be completed,
 * the reward, several long-valued timing fields, a group and a type as strings, and extra score
 * data. The asset and machine links are nullable and stay null when absent.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Challenges
{
    public class Challenge
    {
        public ChallengeAdditionalData additional_data { get; set; }
        public long? asset_id { get; set; }
        public int completed_missions { get; set; }
        public long completed_time { get; set; }
        public string description { get; set; }
        public long end_ts { get; set; }
        public string group { get; set; }
        public int id { get; set; }
        public int? linked_to_machine_id { get; set; }
        public List<Mission> missions { get; set; }
        public int missions_to_complete { get; set; }
        public string name { get; set; }
        public long remaining_time { get; set; }
        public Reward reward { get; set; }
        public string type { get; set; }
    }
}
