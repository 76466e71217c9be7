/*
 * Checks the Frank dynamic payout. For each winning count it takes the paytable prize, multiplies
 * it by the current bet, and writes the shortened result to a text under the feature_info node.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Scene.V3;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot276.Characters.Frank;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot276FrankPayoutTests
    {
        private sealed class SceneProvider : ISlotSceneProvider
        {
            public ContainerNode SlotScene { get; set; }
            public ContainerNode GameScene => null;
            public ContainerNode SoundScene => null;
        }

        private sealed class Responses : IStartGameResponseProvider
        {
            public SpinResponse Current { get; set; }
            public SpinResponse Previous => null;
            public StartGameResponse Response { get; set; }
        }

        [Fact]
        public void EachWinningCountShowsItsPrizeTimesTheCurrentBetShortened()
        {
            var scene = new ControlNode(new Game()) {Id = "slot", Blank = true};
            var responses = new Responses
            {
                Current = new SpinResponse {Bet = new Bet {Value = 50}},
                Response = new StartGameResponse
                {
                    Paytable = new Dictionary<int, PayTableItem>
                    {
                        [7] = new PayTableItem(7, "frank", new List<int> {0, 0, 20, 50, 5000})
                    }
                }
            };
            // Counts 3 to 5 produce the three texts payout_3 to payout_5.
            var config = new Slot276FrankConfig {FrankIconId = 7, MinIconCountForWin = 3, MaxIconCountForWin = 5};
            // The same responses object serves as both the spin provider and the start game
            // provider.
            var controller = new Slot276FrankDynamicPayoutController(config, new SceneProvider {SlotScene = scene},
                responses, responses);

            controller.UpdateDynamicPayout();

            var info = scene.FindById<ControlNode>("feature_info");
            // 20 × 50 = 1000, which shows as 1K.
            Assert.Equal("1K", info.FindById<AbstractTextRendererNode>("payout_3").TextRenderer.Text);
            Assert.Equal("2.5K", info.FindById<AbstractTextRendererNode>("payout_4").TextRenderer.Text);
            // 5000 × 50 = 250000 shows as 250K. The 2.5K above is 50 × 50 = 2500, with one decimal
            // place kept.
            Assert.Equal("250K", info.FindById<AbstractTextRendererNode>("payout_5").TextRenderer.Text);
        }
    }
}
