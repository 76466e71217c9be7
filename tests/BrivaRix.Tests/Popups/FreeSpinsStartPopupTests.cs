/*
 * Drives the shared free-spins start controller on a popup stage. It waits for the start popup to
 * show, checks that the spin count text reads 10, and clicks the start button. It then runs the
 * stage until the controller completes.
 */
using System.Threading.Tasks;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers;
using Xunit;
using ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.Start.V3;

namespace BrivaRix.Tests.Popups
{
    public class FreeSpinsStartPopupTests
    {
        [Fact]
        public async Task StartPopupShowsTheSpinsWonUntilItsStartButtonClosesIt()
        {
            var stage = new PopupStage();
            var controller = new FreeSpinsStartPopupController(new SlotUiControlFactory(stage.Game), stage,
                new FreeSpinStartDto(0, 10, 10, 0));

            await controller.InitializeAsync();
            controller.Start();
            var popup = await stage.Shown<StartFreeSpinsPopup>();

            Assert.Equal("10", popup.SceneObject.FindById<AbstractTextRendererNode>("freespin_text").TextRenderer.Text);
            popup.SceneObject.FindById<ButtonNode>("start_button").DoClick();
            // The click completes the controller asynchronously, so the stage keeps running until
            // it has.
            await stage.RunUntil(() => controller.IsCompleted);
            Assert.True(controller.IsCompleted);
        }
    }
}
