/*
 * Writes a remaining time onto three bitmap text nodes as hours, minutes and seconds. Hours come
 * from TotalHours, truncated and padded to at least two digits, so spans longer than a day keep
 * counting up instead of wrapping. Minutes and seconds are the second and third colon-separated
 * fields of ToTimeWithTotalHoursString.
 */
using System;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Shared.Slot.Components.DominoFeature.Timer
{
    public class DominoFeatureCounter
    {
        private readonly BitmapTextNode _hoursTextNode;
        private readonly BitmapTextNode _minutesTextNode;
        private readonly BitmapTextNode _secondsTextNode;

        public DominoFeatureCounter(BitmapTextNode hoursTextNode, BitmapTextNode minutesTextNode, BitmapTextNode secondsTextNode)
        {
            _hoursTextNode = hoursTextNode;
            _minutesTextNode = minutesTextNode;
            _secondsTextNode = secondsTextNode;
        }

        public void SetTime(TimeSpan timeSpan)
        {
            var splittedList = timeSpan.ToTimeWithTotalHoursString().Split(':');

            // For example, 27 h 5 min gives TotalHours 27.08, shown as 27; 100 hours shows 100.
            _hoursTextNode.TextRenderer.Text = $"{(int) timeSpan.TotalHours:00}";
            _minutesTextNode.TextRenderer.Text = splittedList[1];
            _secondsTextNode.TextRenderer.Text = splittedList[2];
        }

        public void Reset()
        {
            _hoursTextNode.TextRenderer.Text = "00";
            _minutesTextNode.TextRenderer.Text = "00";
            _secondsTextNode.TextRenderer.Text = "00";
        }
    }
}
