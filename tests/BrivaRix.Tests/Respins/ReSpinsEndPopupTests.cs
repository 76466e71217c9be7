/*
 * Shows the re-spins end popup on a test stage, then checks that the win is shown with digit
 * grouping and that the back button completes the controller.
 */
using System.Threading.Tasks;
using BrivaRix.Tests.Popups;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.RespinsSlot.End.Popups;
using Xunit;
using ZALVETIA.Common.UI.UserInterface.Popups.ReSpin.End.V3;

namespace BrivaRix.Tests.Respins
{
    public class ReSpinsEndPopupTests
    {
        [Fact]
        public async Task EndPopupShowsTheRespinsWinUntilItsBackButtonClosesIt()
        {
            var stage = new PopupStage();
            // A win of 12500 is expected to appear as "12,500" in the totalWin_text node.
            var controller = new ReSpinsEndPopupController(new SlotUiControlFactory(stage.Game), stage, new EndReSpinDto(12500));

            // InitializeAsync has to finish before Start, and the popup is awaited on the stage
            // before its nodes are read.
            await controller.InitializeAsync();
            controller.Start();
            var popup = await stage.Shown<EndReSpinPopup>();

            Assert.False(controller.IsCompleted);
            Assert.Equal("12,500", popup.SceneObject.FindById<AbstractTextRendererNode>("totalWin_text").TextRenderer.Text);
            popup.SceneObject.FindById<ButtonNode>("back_button").DoClick();
            // Completion after the click is awaited by running the stage, not by checking right
            // after DoClick.
            await stage.RunUntil(() => controller.IsCompleted);
            Assert.True(controller.IsCompleted);
        }
    }
}
