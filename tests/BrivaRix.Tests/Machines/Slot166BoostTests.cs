/*
 * Sets Slot166BoostComponent's boosts by calling its private SetBoosts with a BONUS_BOOST_FEATURE
 * that reports WHEEL at 2 and STARS at 1. It then adds a WHEEL boost of 1 and checks that
 * GetDimmedState answers dimmed_coins_1. The call is repeated 20 times, so a result that changed
 * between calls would fail the test.
 */
using System.Collections.Generic;
using System.Reflection;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot166.Progress;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot166BoostTests
    {
        [Fact]
        public void ABoostTheServerReportsActiveIsNeverShownDimmed()
        {
            var boosts = new Slot166BoostComponent();
            var response = new SpinResponse
            {
                Features = new List<FeatureMessage>
                {
                    new FeatureMessage
                    {
                        TriggerType = "BONUS_BOOST_FEATURE",
                        Values = new List<object> { new BonusBoostItem("WHEEL", 2), new BonusBoostItem("STARS", 1) }
                    }
                }
            };
            typeof(Slot166BoostComponent).GetMethod("SetBoosts", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(boosts, new object[] { response });
            boosts.AddBoost(new BonusBoostItem("WHEEL", 1));

            for (var i = 0; i < 20; i++)
            {
                Assert.Equal("dimmed_coins_1", boosts.GetDimmedState());
            }
        }
    }
}
