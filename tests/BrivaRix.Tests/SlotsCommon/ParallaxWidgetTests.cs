/*
 * Checks that ParallaxWidget moves each layer by its factor times the movement of the bound node.
 * Also checks that a disposed palace UI control no longer moves its clouds when the game ticks.
 */
using System;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Widgets;
using Xunit;
using ZALVETIA.Common.UI.UserInterface.Palace;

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
            // The layer follows at factor 0.5. The content moves by (-100, 20), from (10, 0) to
            // (-90, 20), so the sky moves by (-50, 10), from (5, 5) to (-45, 15).
            parallax.AddLayout(sky, sky.BoundingRect, 0.5f);

            content.TransformModel.Position = new Vector2D(-90, 20);
            parallax.Update(GameTime.Zero, null, null);

            Assert.Equal(new Vector2D(-45, 15), sky.TransformModel.Position);
        }

        [Fact]
        public void TheClosedPalaceNoLongerMovesItsCloudsOnTheFrame()
        {
            var game = new Game();
            var palace = new PalaceMainSceneUiControl(new ContainerNode(game) { Blank = true });
            palace.Initialize();
            var content = new ContainerNode(game);
            palace.ParallaxBindingNode = content;
            // The clouds' position is taken before disposal, so any later movement makes the final
            // assertion fail.
            var start = palace.SmallCloudsHolder.TransformModel.Position;

            palace.Dispose();
            content.TransformModel.Position = new Vector2D(100, 0);
            // A single 16 ms tick is the frame in which a live palace would follow the moved
            // content.
            game.Tick(TimeSpan.FromMilliseconds(16));

            Assert.Equal(start, palace.SmallCloudsHolder.TransformModel.Position);
        }
    }
}
