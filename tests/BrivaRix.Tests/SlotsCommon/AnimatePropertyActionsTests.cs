/*
 * Checks that MoveToPositionActionV3 takes its start position when it first steps, not when it is
 * built. The node is moved to x = 50 only after the action exists. Halfway through the 1000 ms it
 * is at 75, midway from 50 to 100, and the second 500 ms step finishes exactly on the target.
 */
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Utils.AnimatePropertyActions;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class AnimatePropertyActionsTests
    {
        [Fact]
        public void MoveStartsFromWhereTheNodeIsWhenItBegins()
        {
            var node = new ContainerNode(new Game());
            var move = new MoveToPositionActionV3(node, new Vector2D(100, 0), 1000);
            node.TransformModel.Position = new Vector2D(50, 0);

            move.Step(500);
            Assert.Equal(75f, node.TransformModel.Position.X, 3);
            move.Step(500);

            Assert.True(move.IsDone);
            Assert.Equal(100f, node.TransformModel.Position.X, 3);
        }
    }
}
