/*
 * Handles LinesMultiplier prizes, taking the cast prize's value and showing it with an "X" prefix.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame196.StateParsers
{
    public class CoinsMultiplierStateParser : AbstractStateParser<IBonusPrizeMessage>
    {
        public override BonusPrizeType Type => BonusPrizeType.LinesMultiplier;
        public override double GetValue(IBonusPrizeMessage prize)
        {
            return ((ICoinsMultiplierPrize)prize).value;
        }

        public override string GetString(IBonusPrizeMessage prize)
        {
            // For example a value of 3 is shown as "X3".
            return "X" + base.GetString(prize);
        }
    }
}
