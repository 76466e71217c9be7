/*
 * Handles WingoWin prizes as multiplier increases, using the cast prize's amount as value and
 * state "multiplier".
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame196.StateParsers
{
    public class MultiplierIncreaseStateParser : AbstractStateParser<IBonusPrizeMessage>
    {
        public override BonusPrizeType Type => BonusPrizeType.WingoWin;
        public override double GetValue(IBonusPrizeMessage prize)
        {
            return ((IMultiplierIncreasePrize)prize).amount;
        }
        
        public override string GetState(IBonusPrizeMessage prize)
        {
            return "multiplier";
        }
    }
}
