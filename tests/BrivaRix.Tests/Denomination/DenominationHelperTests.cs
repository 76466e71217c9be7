/*
 * Checks DenominationHelper against SpinResponses built from a bet id, a free spin count and
 * feature messages. It covers the last denomination a bet reaches during free spins, the cap when
 * the helper shows fewer denominations, and per-icon price rows from the paytable feature.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Common.Denomination;
using Xunit;

namespace BrivaRix.Tests.Denomination
{
    public class DenominationHelperTests
    {
        private static SpinResponse Response(int betId, int freeSpins, params FeatureMessage[] features)
        {
            return new SpinResponse
            {
                Bet = new Bet { Id = betId },
                FreeSpins = new FreeSpin { Count = freeSpins },
                Features = new List<FeatureMessage>(features),
            };
        }

        /// <summary>
        /// Wraps bet ids into a DENOMINATION_FEATURE message; every test lists them in ascending
        /// order.
        /// </summary>
        private static FeatureMessage Denominations(params object[] betIds)
        {
            return new FeatureMessage { TriggerType = "DENOMINATION_FEATURE", Values = new List<object>(betIds) };
        }

        [Fact]
        public void FreeSpinsWonAtABetKeepTheHighestDenominationItReached()
        {
            var helper = new DenominationHelper();

            // Bet id 7 lies between the denominations 5 and 9: the second one (index 1) is reached.
            Assert.Equal(1, helper.GetLastDenomination(Response(7, 3, Denominations(2, 5, 9))));
            // Bet 9 equals the top denomination, which gives index 2.
            Assert.Equal(2, helper.GetLastDenomination(Response(9, 3, Denominations(2, 5, 9))));
            // Below the lowest denomination, or outside free spins, nothing is kept.
            Assert.Equal(helper.UndefinedDenomination, helper.GetLastDenomination(Response(1, 3, Denominations(2, 5, 9))));
            Assert.Equal(helper.UndefinedDenomination, helper.GetLastDenomination(Response(9, 0, Denominations(2, 5, 9))));
        }

        [Fact]
        public void AMachineShowingFewerDenominationsCountsHigherBetsAsItsTopOne()
        {
            // With only 2 denominations shown, bet 9 would reach index 2 but is held to the top
            // shown index, 1.
            Assert.Equal(1, new DenominationHelper(2).GetLastDenomination(Response(9, 3, Denominations(2, 5, 9))));
        }

        [Fact]
        public void PaytablesGiveEachIconOneRowOfPricesPerDenomination()
        {
            var low = new List<PaytableItem> { new PaytableItem { id = 4, prizes = new List<long> { 10, 20 } } };
            var high = new List<PaytableItem> { new PaytableItem { id = 4, prizes = new List<long> { 30, 60 } } };
            // The paytable feature holds one PaytableItem list per denomination, low first and
            // then high.
            var response = Response(1, 0, new FeatureMessage { TriggerType = "DENOMINATION_PAYTABLE", Values = new List<object> { low, high } });

            var paytables = new DenominationHelper().GetDenominationPaytables(response);

            // Indexing is paytables[icon][denomination], so icon 4 at denomination 1 gives the
            // high list's prizes, 30 and 60.
            Assert.Equal(new[] { 30, 60 }, paytables[4][1]);
            // Icon 4 is priced at its first prize, 10; an icon missing from the list is priced 0.
            Assert.Equal(10, DenominationHelper.GetIconPrice(low, 4));
            Assert.Equal(0, DenominationHelper.GetIconPrice(low, 5));
        }
    }
}
