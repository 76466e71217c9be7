/*
 * Checks that ParallaxWidget moves each layer by that layer's factor times the bound node's
 * displacement.
 */
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Widgets;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class ParallaxWidgetTests
    {
        [Fact]
        public void EachLayerFollowsTheBoundNodeByItsFactor()
        {
            var game = new Game();
            var content = new ContainerNode(game) { TransformModel = { Position = new Vector2D(10, 0) } };
            var sky = new ContainerNode(game) { TransformModel = { Position = new Vector2D(5, 5) } };
            var parallax = new ParallaxWidget(game, ParallaxMovement.TopRightFront) { BindingNode = content };
            parallax.AddLayout(sky, sky.BoundingRect, 0.5f);

            content.TransformModel.Position = new Vector2D(-90, 20);
            parallax.Update(GameTime.Zero, null, null);

            // The content moves by (-100, 20) from (10, 0). Half of that added to the sky's (5, 5)
            // gives (-45, 15).
            Assert.Equal(new Vector2D(-45, 15), sky.TransformModel.Position);
        }
    }
}
