/*
 * Binds a string row to a text field that was switched to number mode and holds "12", then checks
 * the field shows the model's string instead.
 */
using Monosyne;
using Slots.Common.Screen;
using Xunit;
using ZALVETIA.Common.UI.UserInterface.Popups.Service;
using ZALVETIA.Common.UserInterface;

namespace BrivaRix.Tests.Zalvetia
{
    public class ServicePopupTests
    {
        [Fact]
        public void AFieldLastUsedForNumbersShowsAStringRowsText()
        {
            var field = new UiControlFactory(new Game()).CreateAndInitialize<TextEditUiControl>();
            var row = new TextEditUiControlStringWrapper(field);
            row.Initialize();
            field.SetNumMode(true);
            field.Text = "12";
            var model = new CheatParam<string>("abc", "Name");

            row.SetData(model);

            Assert.Equal("abc", field.Text);
            // SetData leaves the model's own data as it was, so binding does not write the field's
            // old text into it.
            Assert.Equal("abc", model.Data);
        }
    }
}
