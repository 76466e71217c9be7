/*
 * Registers the common providers and converts a server spin reply into a SpinResponse, checking
 * how reels, win type, free spins and icon lookup come out.
 */
using System.Collections.Generic;
using System.Linq;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot;
using TelmeRia.Slot.ReelNetAPI;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class ResponseProviderTests
    {
        [Fact]
        public void TheCommonRegistrarsSpinProviderTurnsTheServersLinesIntoReels()
        {
            var factory = new ProviderFactory();
            new CommonProviderRegistrar().RegisterProviders(factory);
            var reply = new SpinGameResponse
            {
                winType = "MEGA_WIN",
                spinResult = new SpinResult
                {
                    viewReels = new List<List<int>> { new List<int> { 1, 2, 3 }, new List<int> { 4, 5, 2 } },
                    freeSpins = 3,
                    winAmount = 500
                }
            };

            var response = new ResponseConverter(factory).Convert<SpinGameResponse, SpinResponse>(reply);

            // The two rows [1,2,3] and [4,5,2] are expected to become three reels [1,4], [2,5] and
            // [3,2], so each server column turns into one reel.
            Assert.Equal(new[] { new[] { 1, 4 }, new[] { 2, 5 }, new[] { 3, 2 } }, response.ViewReels.Select(reel => reel.ToArray()));
            // The win type string is expected to map to the matching enum value.
            Assert.Equal(ExtraWinType.MegaWin, response.WinType);
            Assert.Equal(3, response.FreeSpins.Count);
            Assert.Equal(new[] { (1, 0), (2, 1) }, response.FindIcons(2).Select(icon => (icon.Reel, icon.Line)));
        }
    }
}
