/*
 * The coins, bundle id and legacy points granted for one mission.
 */
namespace Slots.Common.API.Model.Challenges
{
    public class MissionReward
    {
        public int bundle_id { get; set; }
        public long coins { get; set; }
        public int legacy_points { get; set; }
    }
}
