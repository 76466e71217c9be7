/*
 * Picks the parser for a prize by its BonusPrizeType from one fixed list shared by all instances.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGame196.StateParsers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame196.StateProovider
{
    public class PrizeStateProvider : AbstractPrizeStateProvider<IBonusPrizeMessage>
    {
        /// <summary>
        /// Each parser here declares a different Type, so at most one accepts a given prize and
        /// list order does not change the result.
        /// </summary>
        private static readonly IReadOnlyList<IStateParser<IBonusPrizeMessage>> _parsers =
            new List<IStateParser<IBonusPrizeMessage>>
            {
                new CoinsStateParser(),
                new CoinsMultiplierStateParser(),
                new BonusStateParser(),
                new EmptyBonusStateParser(),
                new JackpotStateParser(),
                new EmptyJackpotStateParser(),
                new AdditionalPicksStateParser(),
                new MultiplierIncreaseStateParser(),
            };

        protected override IStateParser<IBonusPrizeMessage> GetParser(IBonusPrizeMessage prize)
        {
            // First throws InvalidOperationException when no parser accepts the prize's type.
            return _parsers.First(x => x.IsAccepted(prize));
        }
    }
}
