namespace Slots.Common.API.Model.UserInfo
{
    /// <summary>
    /// The user's level and status, as the server knows them.
    /// </summary>
    public class UserStatusResponse
    {
        public UserLevel userLevel { get; set; }
        public UserStatus userStatus { get; set; }
    }
}
