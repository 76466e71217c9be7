/*
 * Drives MachineGames through its Answer method with an HTTP method, a path under machine 22 and
 * user u, then reads the replies through the client's formatter and SpinResponseProvider. Spin
 * sets the window through the CustomCheat value, so each test chooses exact reels, and every
 * balance check is built from Start and TotalBet. xUnit's new instance per test gives each test
 * its own MachineGames.
 */
using System.Linq;
using System.Text.Json.Nodes;
using GameServer;
using Slots.Common.API.Model.Machine;
using TelmeRia;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Telrania.Serialization;
using Xunit;

namespace BrivaRix.Tests.GameServer
{
    /// <summary>
    /// The stand-in server's rules (games.json's "machine": bets 100.., 20 lines, icon 9 the scatter, 10 the bonus), on
    /// windows dealt through the custom cheat, read back through the client's reply models.
    /// </summary>
    public class MachineRulesTests
    {
        /// <summary>
        /// TotalBet is a 100-coin bet on 20 lines, 2000 coins per paid spin; Start is the balance
        /// before any spin.
        /// </summary>
        private const long Start = 1000000, TotalBet = 100 * 20;
        /// <summary>
        /// A window is three rows of five icons separated by semicolons; NoWin puts a losing first
        /// row above Rows2And3.
        /// </summary>
        private const string Rows2And3 = "{2,5,1,2,5,};{3,6,2,3,6,};", NoWin = "{1,4,7,1,4,};" + Rows2And3;

        private readonly MachineGames _machines = new MachineGames(new LobbyGames().Data);

        private T Post<T>(string action, JsonObject body) =>
            new JsonDtoFormatter().Deserialize<T>(_machines.Answer("POST", "22/" + action, "u", body).BodyText);

        private SpinGameResponse Spin(string window) =>
            Post<SpinGameResponse>("spin", new JsonObject { ["betId"] = 1, ["linesCount"] = 20, ["cheat"] = "CustomCheat", ["cheatValue"] = window });

        [Fact]
        public void ALineOfFourFromTheLeftPaysItsPayTimesTheBetAndTheBalanceTakesTheTotalBetAndTheWin()
        {
            // Four 7s from the left in the first row win 25 times the 100 bet, 2500, so the
            // balance becomes 1,000,000 - 2000 + 2500 = 1,000,500.
            var spin = Spin("{7,7,7,7,2,};{1,2,3,4,5,};{3,4,5,6,1,};");

            var response = new SpinResponseProvider().ConvertObject(spin);
            Assert.Equal(2, response.WinLines.Single().LineIndex);
            Assert.Equal(new[] { 0, 1, 2, 3 }, response.WinLines.Single().IconsIndexes);
            Assert.Equal(25 * 100, response.WinAmount);
            Assert.Equal(ExtraWinType.Normal, response.WinType);
            Assert.Equal(Start - TotalBet + 2500, spin.userStatus.balanceInCoins);
            Assert.Equal(ExtraWinType.BigWin, new SpinResponseProvider().ConvertObject(Spin("{8,8,8,8,8,};" + Rows2And3)).WinType);
        }

        [Fact]
        public void ThreeScattersGiveTenFreeSpinsThatTakeNoBetAndCountTheirWinsUntilTheLastOne()
        {
            var scatter = new SpinResponseProvider().ConvertObject(Spin("{9,4,9,1,9,};" + Rows2And3));
            Assert.True(scatter.IsScatter);
            Assert.Equal((10, 10), (scatter.FreeSpins.Count, scatter.TotalFreeSpins));
            Assert.Equal(new[] { 0, 2, 4 }, scatter.WinLines.Single(line => line.IsScatter && line.LineIndex == 0).IconsIndexes);

            // Only the fourth free spin wins 2500. The count left runs from 9 down to 0 while the
            // total stays 10, and no free spin takes the bet, so the balance is still 1,000,500.
            var spins = Enumerable.Range(0, 10).Select(i => Spin(i == 3 ? "{7,7,7,7,2,};{1,2,3,4,5,};{3,4,5,6,1,};" : NoWin)).ToList();
            Assert.Equal(Enumerable.Range(0, 10).Reverse(), spins.Select(spin => spin.spinResult.freeSpins));
            Assert.Equal((10, 2500.0), (spins[9].spinResult.totalFreeSpins, spins[9].spinResult.freeSpinsAmount));
            Assert.Equal(Start - TotalBet + 2500, spins[9].userStatus.balanceInCoins);
            // The next spin is paid again: the counters reset and the balance drops another 2000,
            // to 998,500.
            var after = Spin(NoWin);
            Assert.Equal((0, 0, Start - 2 * TotalBet + 2500), (after.spinResult.freeSpins, after.spinResult.totalFreeSpins, after.userStatus.balanceInCoins));
        }

        [Fact]
        public void ThreeBonusIconsOpenABonusWhosePicksWinPrizesTimesTheTotalBetAndCloseAddingTheirSumToTheBalance()
        {
            Assert.True(Spin("{10,4,10,1,10,};" + Rows2And3).spinResult.bonus);
            Assert.False(_machines.Answer("GET", "22/state", "u", null).Body["bonusGameCompleted"].GetValue<bool>());
            Assert.Equal(BonusState.Open, Post<BonusLevelResponse>("bonus", new JsonObject { ["bonusId"] = 0, ["action"] = "None" }).GetBonusState());

            var picks = Enumerable.Range(0, 3).Select(pick =>
                Post<BonusLevelResponse>("bonus", new JsonObject { ["bonusId"] = pick, ["action"] = "Play" })).ToList();
            Assert.Equal(new[] { BonusState.Open, BonusState.Open, BonusState.Closed }, picks.Select(pick => pick.GetBonusState()));
            // Each pick wins 1, 2, 3 or 5 times the 2000 total bet, and the third pick closes the
            // bonus.
            Assert.All(picks, pick => Assert.Contains(pick.levelAmount / TotalBet, new[] { 1.0, 2, 3, 5 }));
            var total = picks.Sum(pick => (long)pick.levelAmount);
            // The closing reply's totalWin is the sum of the picks, and that sum is already in its
            // balance.
            Assert.Equal((total, Start - TotalBet + total), ((long)picks[2].totalWin, picks[2].userStatus.balanceInCoins));
            var state = _machines.Answer("GET", "22/state", "u", null).Body;
            Assert.True(state["bonusGameCompleted"].GetValue<bool>() && !state["lastSpinResult"]["bonus"].GetValue<bool>());
        }
    }
}
