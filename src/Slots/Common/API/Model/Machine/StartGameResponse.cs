/*
 * The reply to starting a game: the last spin result, the reels as nested integer lists, the
 * paytable, the game features, the bonus level and a completion flag, and the player's level and
 * status. It does not derive from SpinGameResponse, so code typed to that class cannot take it.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.UserInfo;

namespace Slots.Common.API.Model.Machine
{
    public class StartGameResponse
    {
        public int bonusLevel { get; set; }
        public bool bonusGameCompleted { get; set; }
        public SpinResult lastSpinResult { get; set; }
        public List<List<int>> spinedReels { get; set; }
        public List<PaytableItem> payTable { get; set; }
        public List<GameFeature> gameFeatures { get; set; }
        public UserLevel userLevel { get; set; }
        public UserStatus userStatus { get; set; }
    }
}
