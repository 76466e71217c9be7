/*
 * Describes one reward by id, status and type strings, with its attached bundle of SKU entries.
 */
namespace ZALVETIA.Common.UI.Model.Missions.Rewards
{
    public class RewardInfo
    {
        public string Id { get; set; }
        public string Status { get; set; }
        public string Type { get; set; }
        public RewardBundle Bundle { get; set; }
    }
}
