/*
 * Holds a reward bundle identifier together with its array of SKU entries.
 */
namespace ZALVETIA.Common.UI.Model.Missions.Rewards
{
    public class RewardBundle
    {
        public string Id { get; set; }
        public SkuInfo[] SkusInfo { get; set; }
    }
}
