/*
 * Holds the player's level as an integer.
 */
namespace Slots.Common.API.Model.UserInfo
{
    public class UserLevel
    {
        public int level { get; set; }
    }
}
