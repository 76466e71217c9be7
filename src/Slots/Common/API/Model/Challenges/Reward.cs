/*
 * The challenge reward payload: badge image URLs in three sizes, coins, legacy points, and ids for
 * a bundle, a collectibles package and a ticket package, the last one stored as long.
 */
namespace Slots.Common.API.Model.Challenges
{
    /// <summary>
    /// What completing a challenge gives.
    /// </summary>
    public class Reward
    {
        public string badge_image_url { get; set; }
        public string badge_image_url_large { get; set; }
        public string badge_image_url_medium { get; set; }
        public int bundle_id { get; set; }
        public long coins { get; set; }
        public int collectibles_package_id { get; set; }
        public int legacy_points { get; set; }
        public long ticket_package_id { get; set; }
    }
}
