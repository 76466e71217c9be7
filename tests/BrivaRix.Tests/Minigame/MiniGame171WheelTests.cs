using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Platform.Android;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using TelmeRia.Minigame;
using Xunit;

namespace BrivaRix.Tests.Minigame
{
    public class MiniGame171WheelTests
    {
        private const string CustomConfig = "{\"bonusGameWheelInfos\":[" +
            "{\"index\":0,\"sectorsCount\":4},{\"index\":1,\"sectorsCount\":4},{\"index\":2,\"sectorsCount\":4}]}";

        /// <summary>
        /// A bonus started on the major jackpot's game plays its wheels from the machine's config, the second one first:
        /// the mini and major jackpot sectors show their prize, and a minor jackpot sector is the way up to the next wheel.
        /// </summary>
        [Fact]
        public void AWheelLabelsItsJackpotSectorsWithTheirPrizesAndUpgradesFromTheMinorJackpotSectors()
        {
            // The machine's common package, beside the program.
            Directory.CreateDirectory(Path.Combine("game171_common", "slot"));
            File.WriteAllText(Path.Combine("game171_common", "slot", "customGameConfig.json"), CustomConfig);
            MiniGame171 miniGame;
            try
            {
                miniGame = new MiniGame171(null, new MinigameStartParams { StartRound = 16 }, 171, new SlotsGame(new AndroidPlatform(null, new AndroidPlatformOptions())));
            }
            finally
            {
                Directory.Delete("game171_common", true);
            }
            miniGame.CreateLoadingScreen();
            var message = new RoundMessage(MessageResult.Bonus);
            var response = new BonusLevelResponse
            {
                values = new List<int> { 0, 1, 2, 5 },
                bonusGamePrizes = new List<double> { 2500, 0, 1000000, 7 },
            };

            typeof(MiniGame171).GetMethod("InitializeStartMessage", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(miniGame, new object[] { message, response });

            Assert.Equal(new[] { "wheel_1.sector_0.prize", "wheel_1.sector_2.prize" }, (IEnumerable<string>) message.GetPropertyValue("WheelSectorsIndexes"));
            Assert.Equal(new[] { "2.5K", "1M" }, (IEnumerable<string>) message.GetPropertyValue("WheelSectorsValues"));
            Assert.Equal(new[] { 1 }, (IEnumerable<int>) typeof(MiniGame171).GetField("_upgradeSectors", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(miniGame));
        }
    }
}
