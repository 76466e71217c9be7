/*
 * Checks that UIUtils.SetTipCount posts a size state to the tip bubble for each count and writes
 * the count as text.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Events;
using Monosyne.Scene.V3;
using Xunit;
using ZALVETIA.Common.Model.Utils;

namespace BrivaRix.Tests.Zalvetia
{
    public class UIUtilsTests
    {
        [Fact]
        public void TheTipBubbleTakesTheSizeOfItsCountAndHidesAtZero()
        {
            var game = new Game();
            var tip = new ControlNode(game);
            var text = new BitmapTextNode(game);
            var states = new List<string>();
            tip.StateMachine.EventPosted += e => states.Add(((ParamEvent<string>)e).Param);

            foreach (var count in new[] {0, 7, 42, 105})
            {
                UIUtils.SetTipCount(tip, text, count, true);
            }

            // Zero hides the bubble, and 7, 42 and 105 map to little, medium and long.
            Assert.Equal(new[] {"hide", "little", "medium", "long"}, states);
            Assert.Equal("105", text.TextRenderer.Text);
        }
    }
}
