/*
 * Response shapes for this bonus. The level response adds the list of collected goblin ids, and
 * each prize entry has an id, a type, a goblin progressId and a coinsPrize that MiniGame203
 * multiplies by the total bet.
 */
namespace TelmeRia.Minigame.MiniGame203
{
    using System.Collections.Generic;
    using Slots.Common.API.Model.Machine;

    public class MiniGame203BonusLevelResponse : BonusLevelResponse<MiniGame203BonusPrizeMessage>
    {
        public List<int> goblinsIds { get; set; }
    }

    public class MiniGame203BonusPrizeMessage : ICoinsPrize, IBonusPrizeMessage, IBonusProgressPrize
    {
        public int id { get; set; }
        public BonusPrizeType type { get; set; }
        public int progressId { get; set; }
        public double coinsPrize { get; set; }
    }
}
