/*
 * Deserializes a scatter mini game message from JSON and checks the provider's conversion. The
 * server's choice must stay an index into the scatter infos, each info's values and the possible
 * wins must be copied, and the win type string must become the enum.
 */
using Newtonsoft.Json;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Xunit;

namespace BrivaRix.Tests.Shared
{
    public class ScatterGameResponseProviderTests
    {
        [Fact]
        public void TheServersPickAnswerBecomesTheScatterResponse()
        {
            var message = JsonConvert.DeserializeObject<ScatterMiniGameMessage>(
                "{\"choose\":1,\"possibleWins\":[100,500],\"totalWin\":500,\"winType\":\"BIGWIN\"," +
                "\"scatterInfos\":[{\"id\":3,\"freeSpinCount\":8},{\"id\":4,\"progressiveMultiplier\":2.5}]}");

            var response = new ScatterGameResponseProvider().ConvertObject(message);

            // choose is 1, so the chosen info is the second one, whose multiplier is 2.5.
            Assert.Equal(2.5, response.ScatterInfos[response.Choose].ProgressiveMultiplier);
            Assert.Equal(8, response.ScatterInfos[0].FreeSpinCount);
            Assert.Equal(new long[] { 100, 500 }, response.PossibleWins);
            Assert.Equal(ExtraWinType.BigWin, response.WinType);
        }
    }
}
