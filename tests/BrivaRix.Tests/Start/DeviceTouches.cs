using System;
using AndroidHost;
using Monosyne;
using Monosyne.Input;
using Monosyne.Scene.V3.Widgets;

namespace BrivaRix.Tests.Start
{
    /// <summary>
    /// The device's user touching the app's screen through the device's touch panel, at world points.
    /// </summary>
    internal static class DeviceTouches
    {
        /// <summary>A touch at the point, held for the time before it is lifted (none: lifted at once).</summary>
        public static void Touch(this AndroidDevice device, Vector2D at, TimeSpan held)
        {
            var touch = new Touch(TouchDeviceType.Finger, true, 1, new Point((int) at.X, (int) at.Y), 0);
            device.Activity.Platform.TouchPanel.DoDown(touch);
            if (held > TimeSpan.Zero)
                device.RunFrames(() => false, held);
            device.Activity.Platform.TouchPanel.DoUp(touch, touch);
        }

        /// <summary>A tap at the middle of the widget.</summary>
        public static void Tap(this AndroidDevice device, WidgetNode widget) =>
            device.Touch(widget.CalculateLocalToWorld(new Vector2D(widget.TouchableArea.Width / 2f, widget.TouchableArea.Height / 2f)), TimeSpan.Zero);
    }
}
