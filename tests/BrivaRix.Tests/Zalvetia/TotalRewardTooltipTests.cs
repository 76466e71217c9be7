/*
 * Checks that TotalRewardTooltipController calls the given factory only on the first ShowAsync and
 * places the control under the holder node. After that it toggles the control by posting hide and
 * show events to the TrTooltip state machine. The factory counts its calls and keeps the control
 * it made so the test can inspect it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Events;
using Monosyne.Scene.V3;
using Xunit;
using ZALVETIA.Common.UserInterface.Popups.Buy.Coins;

namespace BrivaRix.Tests.Zalvetia
{
    public class TotalRewardTooltipTests
    {
        [Fact]
        public async Task TheTooltipIsMadeOnceUnderItsHolderShownAndHidden()
        {
            var game = new Game();
            var parent = new ContainerNode(game);
            // parent is given a parent of its own before Initialize.
            new ContainerNode(game).AddChild(parent);
            var holder = new ContainerNode(game);
            var made = 0;
            TotalRewardTooltipControl control = null;
            var controller = new TotalRewardTooltipController(() =>
            {
                made++;
                control = new TotalRewardTooltipControl(new ControlNode(game) { Blank = true });
                control.Initialize();
                return Task.FromResult(control);
            });
            controller.Initialize(parent, holder);

            await controller.ShowAsync();
            var events = new List<string>();
            // Listening starts after the first show, so only the later hide and show are recorded.
            control.SceneObject.FindById<ControlNode>("TrTooltip").StateMachine.EventPosted += e => events.Add(((ParamEvent<string>)e).Param);
            controller.Hide();
            await controller.ShowAsync();

            // The second show reuses the control and does not call the factory again.
            Assert.Equal(1, made);
            Assert.Same(holder, control.Parent);
            Assert.True(controller.IsShown);
            Assert.Equal(new[] { "hide", "show" }, events);
        }
    }
}
