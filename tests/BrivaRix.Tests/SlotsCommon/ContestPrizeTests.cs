/*
 * Checks ContestInfoResponse.GetPrize on JSON read by Newtonsoft. Ranks count from 0, so rank 1
 * gets 1500. Rank 3 is past the list and -1 is before it, so both give 0. A null response also
 * gives 0, which the language allows only because GetPrize is an extension method.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Slots.Common.API.Model.Contests;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class ContestPrizeTests
    {
        [Fact]
        public void PrizeOfRankComesFromTheServerListAndIsZeroOutsideIt()
        {
            var info = JsonConvert.DeserializeObject<ContestInfoResponse>(
                "{\"ClientContestInfoDto\":{\"jackpot\":5000,\"prizes\":[3000,1500,500]}}");

            Assert.Equal(1500, info.GetPrize(1));
            Assert.Equal(0, info.GetPrize(3));
            Assert.Equal(0, info.GetPrize(-1));
            Assert.Equal(0, ((ContestInfoResponse)null).GetPrize(0));
        }
    }
}
