/*
 * Drives a FeatureActivator over a blank ControlNode through three states: a start index of 1
 * plays "start_1", the CycleAnimation value plays "cycle", and Stop returns the node to "default",
 * with -1 passed as the third Start argument each time.
 */
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using TelmeRia.Core.AnimationActivators;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot49FeatureTests
    {
        [Fact]
        public void FeaturePlaysTheWildRowThenLoopsAndStopsWithoutAReel()
        {
            var feature = new ControlNode(new Game()) { Blank = true };
            IReelAnimationActivator activator = new FeatureActivator(feature, new FeatureNameConvention());

            activator.Start(1, 1, -1, 1);
            Assert.True(feature.IsInState("start_1"));

            activator.Start(1, 1, -1, FeatureActivator.CycleAnimation);
            Assert.True(feature.IsInState("cycle"));

            activator.Stop();
            Assert.True(feature.IsInState("default"));
        }
    }
}
