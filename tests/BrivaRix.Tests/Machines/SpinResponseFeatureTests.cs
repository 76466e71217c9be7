/*
 * Checks the SpinResponse extensions that read dynamic icons and progressive values from a spin
 * reply.
 */
using System.Collections.Generic;
using System.Linq;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class SpinResponseFeatureTests
    {
        [Fact]
        public void DynamicIconsStandAtTheirLineMajorCellsAndAMissingProgressGivesTheDefault()
        {
            var response = new SpinResponse
            {
                ViewReels = Enumerable.Range(0, 5).Select(_ => new List<int> { 1, 1, 1 }).ToList(),
                ProgressiveStates = new List<ProgressiveState> { new ProgressiveState { id = 3, currentProgress = 23 } },
                Features = new List<FeatureMessage>
                {
                    new FeatureMessage { TriggerType = "DYNAMIC_ICON", Values = new List<object> { new DynamicIcon { id = 9, position = 7 } } }
                }
            };

            var icon = Assert.Single(response.GetDynamicIconIndexes());
            Assert.Equal((2, 1, 9), (icon.Reel, icon.Line, icon.DrawableIndex));
            // TryGetProgressValue returns its second argument when no ProgressiveState has the
            // requested id, here 4.
            Assert.Equal(23, response.GetProgressValue(3));
            Assert.Equal(5, response.TryGetProgressValue(4, 5));
        }
    }
}
