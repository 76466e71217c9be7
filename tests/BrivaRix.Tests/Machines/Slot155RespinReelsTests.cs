/*
 * Runs three spin responses through one ResponseConverter built with Slot155NetAPIProviderFactory:
 * a respin (count 2), the spin right after it (count 0) and another spin with count 0. In the
 * first two, every icon other than 12, 34 and 36 must be one of the low icons 5 to 11. The third
 * must keep the sent icons 1, 2, 3, 12, 34 and 36. The second and third inputs are identical, so
 * the difference between them comes from state the converter keeps across calls.
 */
using System.Collections.Generic;
using System.Linq;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot155;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot155RespinReelsTests
    {
        private static SpinResponse Spin(ResponseConverter converter, int reSpinCount) =>
            converter.Convert<SpinGameResponse, SpinResponse>(new SpinGameResponse
            {
                spinResult = new SpinResult
                {
                    viewReels = new List<List<int>> { new List<int> { 12, 3, 34 }, new List<int> { 2, 36, 1 } },
                    reSpinCount = reSpinCount
                }
            });

        [Fact]
        public void RespinReelsKeepOnlyRosesAndJackpotsUntilTheSpinAfterTheLastRespin()
        {
            var converter = new ResponseConverter(new Slot155NetAPIProviderFactory());
            int[] low = { 5, 6, 7, 8, 9, 10, 11 };

            var respin = Spin(converter, 2).ViewReels.SelectMany(reel => reel).ToList();
            var afterRespins = Spin(converter, 0).ViewReels.SelectMany(reel => reel).ToList();
            var regular = Spin(converter, 0).ViewReels.SelectMany(reel => reel).ToList();

            foreach (var reels in new[] { respin, afterRespins })
            {
                Assert.Equal(new[] { 12, 34, 36 }, reels.Where(icon => !low.Contains(icon)).OrderBy(icon => icon));
            }
            Assert.Equal(new[] { 1, 2, 3, 12, 34, 36 }, regular.OrderBy(icon => icon));
        }
    }
}
