/*
 * Handles Coins prizes, reading coinsPrize from the cast prize and reporting state "coins".
 */
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;

namespace TelmeRia.Minigame.MiniGame196.StateParsers
{
    public class CoinsStateParser : AbstractStateParser<IBonusPrizeMessage>
    {
        public override BonusPrizeType Type => BonusPrizeType.Coins;

        public override double GetValue(IBonusPrizeMessage prize)
        {
            return ((ICoinsPrize)prize).coinsPrize;
        }

        public override string GetString(IBonusPrizeMessage prize)
        {
            // Uses the shortened number format instead of the base class's plain ToString.
            return GetValue(prize).ToShortenedString(4,3);
        }

        public override string GetState(IBonusPrizeMessage prize)
        {
            return "coins";
        }
    }
}
