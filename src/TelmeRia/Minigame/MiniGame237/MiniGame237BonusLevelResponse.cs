/*
 * Game 237's response, which adds a keys count and a denomination to the generic bonus response.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame237
{
    public class MiniGame237BonusLevelResponse : BonusLevelResponse<MiniGame237BonusPrizeMessage>
    {
        public int keysCount { get; set; }
        
        public int denomination { get; set; }
    }
}
