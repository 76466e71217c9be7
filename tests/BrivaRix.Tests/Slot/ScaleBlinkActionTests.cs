/*
 * Runs a scale blink action on a node at scale 2 and checks that it grows, rests grown, and
 * returns to the node's own scale when done.
 */
using Monosyne;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Actions.Scale;
using Xunit;

namespace BrivaRix.Tests.Slot
{
    public class ScaleBlinkActionTests
    {
        [Fact]
        public void TheObjectGrowsByTheDeltaRestsThereAndEndsAtItsOwnScale()
        {
            var holder = new ControlNode(new Game());
            holder.TransformModel.Scale = new Vector2D(2, 2);
            // two pulses of 200 ms: 50 ms up, 100 ms resting grown, 50 ms down
            var action = new ScaleBlinkAction(holder, 0.5f, 0.5f, 400, 2);

            // Step takes time deltas, which add up to 25, then 100, and finally 400 ms, the whole
            // action.
            action.Step(0);
            action.Step(25);
            // At 25 ms the scale is halfway through the 50 ms rise toward 3.
            Assert.Equal(2.5f, holder.TransformModel.Scale.X, 3);
            action.Step(75);
            Assert.Equal(3f, holder.TransformModel.Scale.X, 3);
            action.Step(300);

            Assert.True(action.IsDone);
            Assert.Equal(new Vector2D(2, 2), holder.TransformModel.Scale);
        }
    }
}
