/*
 * One badge's id with its normal and large image URLs.
 */
namespace Slots.Common.API.Model.Challenges
{
    public class UserBadgeInfo
    {
        public int id { get; set; }
        public string image_url { get; set; }
        public string large_image_url { get; set; }
    }
}
