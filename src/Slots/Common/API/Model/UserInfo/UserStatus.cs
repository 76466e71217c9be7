/*
 * Holds the player's coin balance as a long.
 */
namespace Slots.Common.API.Model.UserInfo
{
    public class UserStatus
    {
        public long balanceInCoins { get; set; }
    }
}
