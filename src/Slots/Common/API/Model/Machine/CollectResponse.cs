/*
 * Reports the outcome of a collect call: bonus and free spins flags with their game id and count,
 * a double collectWin, item and gem counts, and the player's updated level and status.
 */
using Slots.Common.API.Model.UserInfo;

namespace Slots.Common.API.Model.Machine
{
    public class CollectResponse
    {
        public int bonusGameId { get; set; }
        public bool bonusWin { get; set; }
        public double collectWin { get; set; }
        public int freeSpinsCount { get; set; }
        public bool freeSpinsWin { get; set; }
        public int gemsCount { get; set; }
        public int itemId { get; set; }
        public UserLevel userLevel { get; set; }
        public UserStatus userStatus { get; set; }
    }
}
