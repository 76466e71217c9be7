/*
 * The base spin reply: a SpinResult plus the player's level and status, a jackpot token and a win
 * type string; BonusLevelResponse derives from it.
 */
using Slots.Common.API.Model.UserInfo;

namespace Slots.Common.API.Model.Machine
{
    public class SpinGameResponse
    {
        public string jackpotToken { get; set; }
        public SpinResult spinResult { get; set; }
        public UserLevel userLevel { get; set; }
        public UserStatus userStatus { get; set; }
        public string winType { get; set; }
    }
}
