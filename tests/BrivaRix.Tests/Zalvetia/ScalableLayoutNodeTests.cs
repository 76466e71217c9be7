/*
 * Checks that ScalableLayoutNode scales its wrapped element down when it is too big and leaves it
 * at scale 1 otherwise, after one Update with an empty transform and no models.
 */
using System;
using Monosyne;
using Monosyne.Models;
using Monosyne.Scene.V3.Layout;
using Xunit;
using ZALVETIA.Common.UI.UserInterface;

namespace BrivaRix.Tests.Zalvetia
{
    public class ScalableLayoutNodeTests
    {
        [Fact]
        public void AnElementWiderThanTheScreenShrinksToFitAndOneThatFitsKeepsItsSize()
        {
            var game = new Game();
            var wide = new BoundsLayoutElementNode(game) { BoundingRect = new Rectangle(0, 0, 3840, 540) };
            var small = new BoundsLayoutElementNode(game) { BoundingRect = new Rectangle(0, 0, 400, 300) };
            var time = new GameTime(TimeSpan.Zero, TimeSpan.Zero);

            new ScalableLayoutNode(wide).Update(time, new TransformModel(), new AbstractModel[0]);
            new ScalableLayoutNode(small).Update(time, new TransformModel(), new AbstractModel[0]);

            // At 0.5 the 3840 by 540 element becomes 1920 by 270; the 400 by 300 element is not
            // enlarged.
            Assert.Equal(0.5f, wide.TransformModel.Scale.X);
            Assert.Equal(1f, small.TransformModel.Scale.Y);
        }
    }
}
