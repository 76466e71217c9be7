/*
 * Places a CabaretRougeReferenceObject over three scene points and follows one dancer through two
 * position updates and a draw.
 */
using Monosyne;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Slot.Slot94;
using Xunit;

namespace BrivaRix.Tests.Jackpot
{
    public class ReferenceObjectsTests
    {
        [Fact]
        public void DancersShiftAReelLeftAndAreDrawnAtTheirPoints()
        {
            var game = new Game();
            var scene = new ContainerNode(game);
            var points = new AbstractNode[3];
            for (var i = 0; i < points.Length; i++)
            {
                points[i] = new ContainerNode(game);
                // The points lie at (0, 40), (100, 40) and (200, 40), so a drawn dancer's position
                // shows which point it uses.
                points[i].TransformModel.Position = new Vector2D(100 * i, 40);
                scene.AddChild(points[i]);
            }

            var dancer = new ControlNode(game);
            var dancers = new CabaretRougeReferenceObject(game, dancer, points);
            scene.AddChild(dancers);

            dancers.AddDancer();
            dancers.UpdatePositions();
            // After one add and one update, the only dancer is expected on reel 1.
            Assert.Equal(new[] {1}, dancers.ReelIndexes);

            dancers.Draw(null);
            // Drawing moves the dancer node to point 1's position, (100, 40).
            Assert.Equal(new Vector2D(100, 40), dancer.TransformModel.Position);

            // A second update is expected to leave no dancers and to set the flag asking for a
            // transform.
            dancers.UpdatePositions();
            Assert.False(dancers.IsHaveDancers);
            Assert.True(dancers.IsNeedTransform);
        }
    }
}
