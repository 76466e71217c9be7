/*
 * Loads the inner jackpot popup from its scene and sets a win. It then clicks skip and checks the
 * scene id, the formatted win text and that the closed event fired.
 */
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using Xunit;

namespace BrivaRix.Tests.Popups
{
    public class InnerJackpotPopupTests
    {
        [Fact]
        public void JackpotPopupShowsTheWinAndClosesOnSkip()
        {
            var popup = new SlotUiControlFactory(new Game()).CreateAndInitialize<InnerJackpotPopupWithSkipV3>("slot/popups/endrespins/scene.object");
            var closed = false;
            popup.OnClosed += _ => closed = true;

            // 1234567 is expected to show grouped in thousands as "1,234,567".
            popup.SetWin(1234567);
            popup.SceneObject.FindById<ButtonNode>("skip_button").DoClick();

            // The scene object's id is expected to equal the path it was loaded from.
            Assert.Equal("slot/popups/endrespins/scene.object", popup.SceneObject.Id);
            Assert.Equal("1,234,567", popup.SceneObject.FindById<AbstractTextRendererNode>("totalwin_text").TextRenderer.Text);
            Assert.True(closed);
        }
    }
}
