/*
 * Checks the SpinResponse feature readers against feature messages in the shape the server sends.
 * Values arrive as longs or JSON objects inside FeatureMessage lists. The readers pick features by
 * TriggerType and convert each value to the requested type.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class CoreSpinResponseFeaturesTests
    {
        private class AverageBetItem
        {
            public double AverageBet { get; set; }
        }

        [Fact]
        public void FeatureValuesAreReadByTriggerTypeAcrossTheFeaturesOfThatType()
        {
            var response = new SpinResponse
            {
                Features = new List<FeatureMessage>
                {
                    new FeatureMessage {TriggerType = "ADDITIONAL_ITEMS", Values = new List<object> {3L}},
                    new FeatureMessage {TriggerType = "AVERAGE_BET", Values = new List<object> {JObject.Parse("{'AverageBet': 2.5}")}},
                    new FeatureMessage {TriggerType = "ADDITIONAL_ITEMS", Values = new List<object> {5L}},
                }
            };

            // Both ADDITIONAL_ITEMS features are read, in order, and their long values convert to
            // int.
            Assert.Equal(new[] {3, 5}, response.GetFeatureValues<int>("ADDITIONAL_ITEMS"));
            Assert.Equal(2.5, response.GetFeatureValues<AverageBetItem>("AVERAGE_BET")[0].AverageBet);
            // A trigger type with no feature gives an empty list.
            Assert.Empty(response.GetFeatureValues<int>("WIN_MULTIPLIER"));
            // With no matching feature, the reader returns false and leaves the out value at its
            // default of 0. With a matching feature, the next call returns true.
            Assert.False(response.TryGetFeatureValue("WIN_MULTIPLIER", r => 3, out var multiplier));
            Assert.Equal(0, multiplier);
            Assert.True(response.TryGetFeatureValue("AVERAGE_BET", r => 3, out multiplier));
        }

        [Fact]
        public void FallsAndReelAnticipationsAreReadFromTheirServerShapes()
        {
            var response = new SpinResponse
            {
                Features = new List<FeatureMessage>
                {
                    new FeatureMessage {TriggerType = "FALLEN_ICONS_FEATURE", Values = new List<object>
                    {
                        JObject.Parse("{'ViewReels': [[1, 2], [3, 4], [5, 6]], 'RemovedIcons': [7, 8], 'MovedIcons': {'1': 4}}")
                    }},
                    new FeatureMessage {TriggerType = "REEL_ANTICIPATION_FEATURE", Values = new List<object>
                    {
                        JObject.Parse("{'ReelId': 2, 'Type': 'FreeNudge', 'Flutter': true}")
                    }},
                }
            };

            var fall = Assert.Single(response.GetFallenIconsFeature());
            Assert.Equal((1, 1, 8), (fall.RemovedIcons[1].Reel, fall.RemovedIcons[1].Line, fall.RemovedIcons[1].DrawableIndex));
            var move = Assert.Single(fall.MovedIcons);
            // The single MovedIcons entry is expected to come out as icon 3 moving from (1, 0) to
            // (1, 1).
            Assert.Equal((3, 1, 0, 1, 1), (move.IconId, move.Source.X, move.Source.Y, move.Target.X, move.Target.Y));
            var anticipation = Assert.Single(response.GetReelAnticipationFeature());
            // The Type string FreeNudge maps to AnticipationMode.FreeNudge, and Flutter is read as
            // a bool.
            Assert.Equal((2, AnticipationMode.FreeNudge, true), (anticipation.ReelId, anticipation.Type, anticipation.Flutter));
        }
    }
}
