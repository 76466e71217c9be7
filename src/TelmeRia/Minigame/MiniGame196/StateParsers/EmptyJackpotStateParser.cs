/*
 * Handles EmptyJackpot prizes: value stays 0 and the state is "jackpot".
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame196.StateParsers
{
    public class EmptyJackpotStateParser : AbstractStateParser<IBonusPrizeMessage>
    {
        public override BonusPrizeType Type => BonusPrizeType.EmptyJackpot;
        public override string GetState(IBonusPrizeMessage prize)
        {
            return "jackpot";
        }
    }
}
