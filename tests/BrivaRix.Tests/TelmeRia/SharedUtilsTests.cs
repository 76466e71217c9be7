using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using TelmeRia.Shared;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class SharedUtilsTests
    {
        [Fact]
        public void ACenteredSceneSharesTheSpaceLeftOnBothSidesOfTheDesignArea()
        {
            var game = new Game();
            var scene = new ContainerNode(game) { BoundingRect = new Rectangle(0, 0, 1000, 500) };

            Utils.CenterScene(scene, game);

            Assert.Equal(new Vector2D(460, 290), scene.TransformModel.Position);
        }

        [Fact]
        public void OnlyASceneWithALayoutGroupAtItsTopIsLayoutBased()
        {
            var game = new Game();
            var plain = new ContainerNode(game);
            var laidOut = new ContainerNode(game);
            laidOut.AddChild(new AbstractLayoutGroupNode(game));

            Assert.False(Utils.IsLayoutBased(plain));
            Assert.True(Utils.IsLayoutBased(laidOut));
        }
    }
}
