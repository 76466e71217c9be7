/*
 * Handles FreeSpin prizes as extra picks: the value is the prize's picksNumber after casting to
 * IAdditionalPicksPrize, and the state is "picks".
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame196.StateParsers
{
    public class AdditionalPicksStateParser : AbstractStateParser<IBonusPrizeMessage>
    {
        public override BonusPrizeType Type => BonusPrizeType.FreeSpin;

        public override double GetValue(IBonusPrizeMessage prize)
        {
            return ((IAdditionalPicksPrize)prize).picksNumber;
        }

        public override string GetState(IBonusPrizeMessage prize)
        {
            return "picks";
        }
    }
}
