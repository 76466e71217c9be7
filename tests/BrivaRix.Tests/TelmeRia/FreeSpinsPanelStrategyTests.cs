/*
 * Checks that the default free-spins panel strategy writes the remaining spin count, not the
 * total, into the portrait footer's info text.
 */
using Monosyne;
using Slots.Common.Screen;
using Slots.Common.SlotUi.Footer.Portrait;
using TelmeRia.Shared.Slot.Footer.FreeSpin;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class FreeSpinsPanelStrategyTests
    {
        [Fact]
        public void DefaultStrategyWritesTheSpinsLeftToTheFootersInfoText()
        {
            var footer = new UiControlFactory(new Game()).CreateAndInitialize<FooterPortraitUiControl>();
            var strategy = new DefaultFreeSpinsPanelStrategy();

            // This update comes before any footer is set and must not throw; only the later update
            // reaches the text.
            strategy.UpdateFreeSpinsCounter(3, 10);
            strategy.SetSlotFooter(footer);
            strategy.UpdateFreeSpinsCounter(7, 10);

            Assert.Equal("SlotFooter/FooterInSlotPortrait/scene.object", footer.SceneObject.Id);
            Assert.Equal("7", footer.InfoText.TextRenderer.Text);
        }
    }
}
