/*
 * Drives the slot-278 free-spins end popup through its controller on a popup stage: initialize,
 * start, and wait for the popup to show. It then checks the total win and spin count texts, and
 * confirms that the controller completes only after the back button is clicked.
 */
using System.Threading.Tasks;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.End;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.End.Data;
using Xunit;

namespace BrivaRix.Tests.Popups
{
    public class FreeSpinsEndPopupTests
    {
        [Fact]
        public async Task EndPopupShowsTheWinUntilItsBackButtonClosesIt()
        {
            var stage = new PopupStage();
            var controller = new Slot278FreeSpinsEndPopupController(new SlotUiControlFactory(stage.Game), stage,
                new Slot278FreeSpinsEndDto(1500, 12, 0, false, true));

            await controller.InitializeAsync();
            controller.Start();
            var popup = await stage.Shown<Slot278FreeSpinsEndPopup>();

            Assert.Equal("1,500", popup.SceneObject.FindById<AbstractTextRendererNode>("totalwin_text").TextRenderer.Text);
            Assert.Equal("12", popup.SceneObject.FindById<AbstractTextRendererNode>("spinsWin_text").TextRenderer.Text);
            // Checked before the click, so it is the back button that completes the controller.
            Assert.False(controller.IsCompleted);
            popup.SceneObject.FindById<ButtonNode>("back_button").DoClick();
            // Closing finishes asynchronously, so the stage is run until the controller reports
            // completion instead of asserting straight after the click.
            await stage.RunUntil(() => controller.IsCompleted);
            Assert.True(controller.IsCompleted);
        }
    }
}
