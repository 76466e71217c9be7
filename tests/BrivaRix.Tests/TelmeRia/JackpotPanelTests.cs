/*
 * Checks that the jackpot panel finds items by index or by predicate, and that disposing it
 * unsubscribes every item and empties the list.
 */
using TelmeRia.Shared.Slot.Components.Jackpot;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class JackpotPanelTests
    {
        private class Listener : IJackpotItemListener
        {
            public int JackpotId;
            /// <summary>
            /// Starts true so that the asserts after Dispose show Unsubscribe was called.
            /// </summary>
            public bool Subscribed = true;

            public void Subscribe() => Subscribed = true;

            public void Unsubscribe() => Subscribed = false;
        }

        [Fact]
        public void DisposeUnsubscribesAndDropsEveryItem()
        {
            var panel = new JackpotPanel<Listener>();
            var mini = new Listener { JackpotId = 0 };
            var grand = new Listener { JackpotId = 1 };
            panel.AddItem(mini);
            panel.AddItem(grand);
            // Both the ids and the insertion order put grand at index 1.
            Assert.Same(grand, panel[1]);
            Assert.Same(grand, panel.GetItem(i => i.JackpotId == 1));

            panel.Dispose();

            Assert.False(mini.Subscribed);
            Assert.False(grand.Subscribed);
            Assert.Empty(panel.Items);
        }
    }
}
