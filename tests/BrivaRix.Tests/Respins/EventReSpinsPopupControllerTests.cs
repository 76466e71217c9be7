/*
 * Checks that the re-spin end popup controller publishes a ReSpins.End message built from the
 * current response: WinAmount becomes the message's win, and TotalReSpins becomes MaxReSpinAmount.
 * The returned task stays incomplete until the message's Awaiter is released.
 */
using System.Threading;
using Slots.Common;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotEventSenders;
using Xunit;
using ReSpins = TelmeRia.Core.EventArgs.ReSpins;

#pragma warning disable CS0618 // The re-spin events carry the parts' Awaiter.

namespace BrivaRix.Tests.Respins
{
    public class EventReSpinsPopupControllerTests
    {
        private class Responses : IResponseProvider<SpinResponse>
        {
            public SpinResponse Current { get; set; }
            public SpinResponse Previous { get; set; }
        }

        private class EndPopup : IListener<ReSpins.End>
        {
            /// <summary>
            /// Keeps the last message so the test can read its values and release its Awaiter.
            /// </summary>
            public ReSpins.End Shown;

            public void Handle(ReSpins.End message) => Shown = message;
        }

        [Fact]
        public void TheEndPopupShowsTheRoundsWinAndTheControllerWaitsUntilItCloses()
        {
            var events = new EventAggregator();
            var popup = new EndPopup();
            events.AddListener(popup);
            var responses = new Responses { Current = new SpinResponse { WinAmount = 750, TotalReSpins = 3, ReSpinCount = 0 } };

            // The message is already published when the call returns, because the assertions read
            // popup.Shown without awaiting anything.
            var shown = new EventReSpinsPopupController(events, responses).ShowEndPopupAsync(CancellationToken.None);

            Assert.Equal(750, popup.Shown.WinAmount);
            Assert.Equal(3, popup.Shown.MaxReSpinAmount);
            Assert.False(shown.IsCompleted);
            // Release must complete the task synchronously, since IsCompleted is checked on the
            // very next line with no await.
            popup.Shown.Awaiter.Release();
            Assert.True(shown.IsCompleted);
        }
    }
}
