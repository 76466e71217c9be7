/*
 * Checks that the index provider steps through a message's texts in order and returns to the first
 * after the last. A previous index of -1 yields the first text.
 */
using Slots.Common.Notifications.Local;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class LocalNotificationIndexTests
    {
        [Fact]
        public void ShowsTextsInTurnAndWrapsRound()
        {
            var message = new LocalNotificationMessage("t", new[] { "a", "b" }, LocalMessageType.Undefined, CustomMessageSize.Default, "");
            var provider = new LocalNotificationMessageIndexProvider();

            Assert.Equal(0, provider.GetNextIndex(message, -1));
            Assert.Equal(1, provider.GetNextIndex(message, 0));
            Assert.Equal(0, provider.GetNextIndex(message, 1));
        }
    }
}
