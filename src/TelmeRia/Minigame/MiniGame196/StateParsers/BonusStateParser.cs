/*
 * Handles BonusTickets prizes, using the cast prize's picks count as value and keeping the default
 * state.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame196.StateParsers
{
    public class BonusStateParser : AbstractStateParser<IBonusPrizeMessage>
    {
        public override BonusPrizeType Type => BonusPrizeType.BonusTickets;

        public override double GetValue(IBonusPrizeMessage prize)
        {
            return ((IBonusPrize)prize).picks;
        }
    }
}
