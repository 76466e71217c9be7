/*
 * Subscribes a recorder to CheatEvent and builds a cheat area on the same event aggregator. It
 * then sends the area two long touches, one before and one after the area is disabled. Only the
 * first touch should publish the custom cheat and raise LongTouch.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Events;
using Monosyne.Input;
using Slots.Common;
using Slots.Common.Network.ApiRequests;
using TelmeRia.Slot.SlotCommon.Slot49;
using Xunit;

namespace BrivaRix.Tests.Slot
{
    public class CheatAreaTests
    {
        private sealed class Cheats : IListener<CheatEvent>
        {
            public readonly List<ApiRequest.Cheat> Received = new List<ApiRequest.Cheat>();

            public void Handle(CheatEvent message) => Received.Add(message.Cheat);
        }

        [Fact]
        public void ALongTouchPublishesTheCustomCheatUnlessTheAreaIsDisabled()
        {
            var events = new EventAggregator();
            var cheats = new Cheats();
            events.AddListener(cheats, true);
            var area = new global::TelmeRia.Slot.CheatArea.CheatArea(new Game(), new Size(100, 300), 5, events);
            var longTouches = 0;
            area.LongTouch += () => longTouches++;
            // The final assertion expects this location to count as inside the area.
            var touch = new Touch(TouchDeviceType.Finger, true, 1, new Point(450, 10), 0);

            area.SendEvent(new LongTouchEvent(touch));
            area.Disabled = true;
            // Once disabled, the area neither publishes nor raises LongTouch for this touch, so
            // both counts stay at one.
            area.SendEvent(new LongTouchEvent(touch));

            Assert.Equal(new[] {ApiRequest.Cheat.CustomCheat}, cheats.Received);
            Assert.Equal(1, longTouches);
            Assert.True(area.IsInPoint(touch.Location));
        }
    }
}
