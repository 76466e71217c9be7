namespace ZALVETIA.Common.Model.UserCenter.BadgesAndMedals
{
    /// <summary>
    /// One badge of a group. Badges of another user come without reward and timestamp, which then
    /// stay 0.
    /// </summary>
    public class BadgeInfo
    {
        public int Id { get; }

        public string ImageUrl { get; }

        public string LargeImageUrl { get; }

        public long Reward { get; }

        public long Timestamp { get; }

        public BadgeInfo(int id, string imageUrl, string largeImageUrl, long reward = 0, long timestamp = 0)
        {
            Id = id;
            ImageUrl = imageUrl;
            LargeImageUrl = largeImageUrl;
            Reward = reward;
            Timestamp = timestamp;
        }
    }
}
