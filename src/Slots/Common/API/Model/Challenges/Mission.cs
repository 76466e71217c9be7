/*
 * One mission inside a challenge: progress and value as doubles, an achieved flag, an optional
 * machine id, a rule id, its own reward, and an additional_data typed only as object.
 */
namespace Slots.Common.API.Model.Challenges
{
    public class Mission
    {
        public bool achieved { get; set; }
        public object additional_data { get; set; }
        public string description { get; set; }
        public int id { get; set; }
        public string image_url { get; set; }
        public int? machine_id { get; set; }
        public MissionTypeId mission_type_id { get; set; }
        public string name { get; set; }
        public double progress { get; set; }
        public MissionReward reward { get; set; }
        public int rule_Id { get; set; }
        public double value { get; set; }
    }
}
