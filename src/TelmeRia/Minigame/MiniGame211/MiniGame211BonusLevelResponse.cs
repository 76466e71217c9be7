/*
 * Declares this minigame's response type, a BonusLevelResponse whose prize entries carry an id, a
 * prize type, a coin prize and an integer amount.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame211
{
    public class MiniGame211BonusLevelResponse : BonusLevelResponse<MiniGame211BonusPrizeMessage>
    {
    }

    public class MiniGame211BonusPrizeMessage : ICoinsPrize, IBonusPrizeMessage, IMultiplierIncreasePrize
    {
        public int id { get; set; }
        public BonusPrizeType type { get; set; }
        public double coinsPrize { get; set; }
        public int amount { get; set; }
    }
}
