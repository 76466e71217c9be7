using System;
using System.Linq;
using AndroidHost;
using Autofac;
using Monosyne;
using Monosyne.Input;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.Rooms;
using ZALVETIA.Common.UI.UserInterface.Lobby;
using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;

namespace BrivaRix.Tests.Start
{
    /// <summary>
    /// The device's user touching the app's screen through the device's touch panel, at world points, and what the
    /// screen shows.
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

        /// <summary>A tap on the game's (first) icon in the lobby room.</summary>
        public static void TapGameIcon(this AndroidDevice device, IContainer container, int gameId) =>
            device.Tap(container.Resolve<LobbyScreen>().LobbyScreenRoomsManager.GetRoomBuilder(RoomName.Lobby).RoomScroll
                .FindByType<LobbyIconDownloadingUiControl>().First(i => i.SlotId == gameId).SceneObject.FindById<ButtonNode>("IconButton"));

        /// <summary>A node of the machine's slot screen, beneath any popup: the blank scenes of the top panel and of a popup
        /// (a big win's at a random spin) make any node they are asked for.</summary>
        public static T OnSlotScreen<T>(this AndroidDevice device, string id) where T : AbstractNode =>
            device.Activity.Game.Children.OfType<AbstractNode>().Single(n => n.Id == "Slot/Screen/scene.object").FindById<T>(id);

        /// <summary>A button of a scene shown on the screen (a popup, the slot screen), null while the scene is not shown.</summary>
        public static ButtonNode ShownButton(this AndroidDevice device, string scene, string id) =>
            device.Activity.Game.Children.OfType<AbstractNode>().FirstOrDefault(n => n.Id == scene)?.FindById<ButtonNode>(id);
    }
}
