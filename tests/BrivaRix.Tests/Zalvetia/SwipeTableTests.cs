/*
 * Checks SwipeTable paging driven by arrow controls through RewindOneNavigationBehavior, wrapped
 * in the first test by a ScrollControlsBehaviorAggregator that reports the current page index. The
 * fake Arrows raise clicks on demand and record the enabled states the behavior pushes to them.
 * The tests can therefore check both the table's index and the arrow state after each step.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Xunit;
using ZALVETIA.Common.UserInterface.Widgets.SwipeTable;

namespace BrivaRix.Tests.Zalvetia
{
    public class SwipeTableTests
    {
        private sealed class Arrows : IRewindOneNavigationControl
        {
            public event Action NextClicked;
            public event Action PreviousClicked;
            public bool NextEnabled;
            public bool PreviousEnabled;

            public void ClickNext() => NextClicked?.Invoke();

            public void ClickPrevious() => PreviousClicked?.Invoke();

            public void SetNextState(bool isEnabled) => NextEnabled = isEnabled;

            public void SetPreviousState(bool isEnabled) => PreviousEnabled = isEnabled;
        }

        [Fact]
        public void ArrowsStepOnePageAndStopAtTheLastPage()
        {
            var arrows = new Arrows();
            // Both the behavior and the table are told there are 3 pages.
            var behavior = new RewindOneNavigationBehavior(arrows, 3);
            var aggregator = new ScrollControlsBehaviorAggregator(behavior);
            var table = new SwipeTable(new Game(), null, aggregator, new Size(100, 50), 3, false);
            var changes = new List<PageChangedDirection>();
            var indexes = new List<int>();
            table.PageChanged += changes.Add;
            aggregator.CurrentPageIndexChanged += indexes.Add;
            table.Initialize();

            // Initialize sets the arrows for page 0, where only forward is possible.
            Assert.True(arrows.NextEnabled);
            Assert.False(arrows.PreviousEnabled);

            arrows.ClickNext();
            arrows.ClickNext();
            // The third click is made on the last page.
            arrows.ClickNext();

            Assert.Equal(2, table.CurrentIndex);
            Assert.Equal(new[] {PageChangedDirection.Increase, PageChangedDirection.Increase}, changes);
            // The index is reported at Initialize and after every click, including the third one
            // that stays at 2, while PageChanged fires only for the two real moves.
            Assert.Equal(new[] {0, 1, 2, 2}, indexes);
            Assert.False(arrows.NextEnabled);
            Assert.True(arrows.PreviousEnabled);
        }

        [Fact]
        public void PausedArrowsAreIgnored()
        {
            var arrows = new Arrows();
            var behavior = new RewindOneNavigationBehavior(arrows, 3);
            var table = new SwipeTable(new Game(), null, behavior, new Size(100, 50), 3, false);
            table.Initialize();

            // Once the behavior is paused after Initialize it ignores the next click, so the table
            // stays on page 0.
            behavior.IsPaused = true;
            arrows.ClickNext();

            Assert.Equal(0, table.CurrentIndex);
        }
    }
}
