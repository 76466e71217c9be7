namespace ZALVETIA.Common.Model.UserCenter.UserProfile
{
    /// <summary>
    /// One statistic of the player's profile; highlights are picked by its id.
    /// </summary>
    public class UserProfileStatistics
    {
        public string Id { get; set; }
    }
}
