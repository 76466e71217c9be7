/*
 * Checks the divine wheel data provider. On Update it reads the wheel feature of the current spin
 * and resolves it against the two wheels' sector prizes from the config. Three spins in turn cover
 * a multiplier, a jackpot and no feature at all.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Slot.Slot263;
using TelmeRia.Slot.Slot.Slot263.Wheel;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot263WheelDataTests
    {
        private sealed class Responses : IResponseProvider<SpinResponse>, IStartGameResponseProvider
        {
            public SpinResponse Current { get; set; }
            public SpinResponse Previous => null;
            public StartGameResponse Response { get; set; }
        }

        /// <summary>
        /// Every spin carries a FreeSpin object, so only the wheel feature differs between spins.
        /// Passing null leaves the feature list empty.
        /// </summary>
        private static SpinResponse Spin(string wheel)
        {
            var features = new List<FeatureMessage>();
            if (wheel != null)
            {
                features.Add(new FeatureMessage { TriggerType = "DIVINE_WHEEL_FEATURE", Values = new List<object> { JObject.Parse(wheel) } });
            }
            return new SpinResponse { FreeSpins = new FreeSpin(), Features = features };
        }

        [Fact]
        public void TheWheelFeatureGivesTheOuterSectorPrizeAndTheInnerSectorOfItsValue()
        {
            var config = new Slot263Config();
            config.Load(JObject.Parse("{OuterWheelConfig:{SectorPrizes:[{Id:0,Value:1},{Id:1,Value:3}]}," +
                                      "InnerWheelConfig:{SectorPrizes:[{Id:0,Value:2},{Id:1,Value:5}]}}"));
            // The response's value of 5 matches inner sector Id 1, whose Value is 5.
            var responses = new Responses { Current = Spin("{prizeId:1,value:5}") };
            var data = new Slot263WheelDataProvider(responses, responses, config);

            // Update is called after each change of Current and before the properties are read.
            data.Update();

            Assert.True(data.IsFeatureActive);
            Assert.Equal(PrizeType.Multiplier, data.PrizeType);
            Assert.Equal(1, data.InnerWheelSectorId);
            Assert.True(data.NeedToRotateOuterWheel);

            // A prizeId of 0 reads as a jackpot, and the inner wheel is not turned.
            responses.Current = Spin("{prizeId:0,value:1}");
            data.Update();

            Assert.Equal(PrizeType.Jackpot, data.PrizeType);
            Assert.False(data.NeedToRotateInnerWheel);

            responses.Current = Spin(null);
            data.Update();

            Assert.False(data.IsFeatureActive);
            // With no feature present, the outer sector id falls back to -1.
            Assert.Equal(-1, data.OuterWheelSectorId);
        }
    }
}
