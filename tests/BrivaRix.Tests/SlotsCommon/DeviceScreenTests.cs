/*
 * Checks that DeviceScreen picks whichever of the 4:3 and 16:9 scene shapes is nearer to the
 * screen's proportions. The portrait case shows this holds whichever side is longer.
 */
using Slots.Common.Screen;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class DeviceScreenTests
    {
        [Theory]
        [InlineData(2048, 1536, AspectRatio.Aspect4X3)]
        [InlineData(1080, 1920, AspectRatio.Aspect16X9)]
        public void SceneShapeIsTheNearestOfTheTwo(int width, int height, AspectRatio expected)
        {
            Assert.Equal(expected, new DeviceScreen(width, height).SceneAspectRatio);
        }
    }
}
