/*
 * Checks that RadioButtonGroup keeps exactly one check box checked, starting from the item at
 * index 0, and reports each change through SelectedButtonChanged as a value with a selected flag.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Scene.V3.Widgets;
using Xunit;
using ZALVETIA.Common.UserInterface.Widgets.RadioButton;

namespace BrivaRix.Tests.Zalvetia
{
    public class RadioButtonGroupTests
    {
        [Fact]
        public void OneButtonIsCheckedAtATimeAndClickingTheCheckedOneKeepsIt()
        {
            var game = new Game();
            var medals = new CheckBoxNode(game);
            var badges = new CheckBoxNode(game);
            var group = new RadioButtonGroup<string>(0,
                new RadioButtonItem<string>(medals, "medals"), new RadioButtonItem<string>(badges, "badges"));
            var changes = new List<string>();
            group.SelectedButtonChanged += (value, selected) => changes.Add(value + (selected ? "+" : "-"));

            badges.DoClick();
            Assert.Equal("badges", group.SelectedItem);
            Assert.False(medals.Checked);

            badges.DoClick();
            Assert.True(badges.Checked);
            // The deselected item is reported before the newly selected one, and the second click
            // on the button that is already checked adds nothing and leaves it checked.
            Assert.Equal(new[] {"medals-", "badges+"}, changes);
        }
    }
}
