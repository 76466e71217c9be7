using Slots.Common.API.Model.UserInfo;

namespace Slots.Common.API.Model.Payments
{
    /// <summary>
    /// The server's answer to a purchase it verified: the coins the product gives, and the user's level and status
    /// once they are credited.
    /// </summary>
    public class PaymentInfo
    {
        public long coins { get; set; }
        public UserLevel userLevel { get; set; }
        public UserStatus userStatus { get; set; }
    }
}
