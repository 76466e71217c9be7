/*
 * Drives controls through the Android platform's touch panel instead of calling their handlers, so
 * each test covers the path from raw down, move and up events to clicks and gestures. The tooltip
 * test shows that a click opens it once, any touch closes it once, and clicks work again
 * afterwards. The icon test shows that separately built blank scenes place their buttons apart,
 * and that only a press lifted on a button clicks it. The cheat area test tells held touches from
 * quick strokes. At and Press build and feed the raw touches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Events;
using Monosyne.Input;
using Monosyne.Platform.Android;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using TelmeRia.Slot.CheatArea;
using Xunit;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels;
using ZALVETIA.Common.UI.UserInterface.ReelTravelers.Map;
using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;

namespace BrivaRix.Tests.Engine
{
    public class PlatformTouchTests
    {
        [Fact]
        public void RewardTooltipClosesOnAnyTouchAndOnlyThenReopens()
        {
            var platform = new AndroidPlatform(null, new AndroidPlatformOptions());
            var root = new ControlNode(new Game(platform)) {Blank = true};
            var control = new ReelTravelersMapRewardItemUiControl(root);
            control.Initialize();
            var clicks = 0;
            control.RewardClicked += () => clicks++;
            var hidden = new List<string>();
            // Records the string parameter of every event posted to the rewardItems state machine;
            // only "hide" is expected, and only after a touch.
            root.FindById<ControlNode>("rewardItems").StateMachine.EventPosted += e => hidden.Add(((ParamEvent<string>) e).Param);
            var button = root.FindById<ButtonNode>("rewardtBtn");

            button.DoClick();
            // A second click while the reward is open does not count again: clicks stays at 1 and
            // nothing is hidden yet.
            button.DoClick();
            Assert.Equal(1, clicks);
            Assert.Empty(hidden);

            var touch = new Touch(TouchDeviceType.Finger, true, 1, new Point(10, 10), 0);
            platform.TouchPanel.DoDown(touch);
            // Two downs hide only once, because the tooltip is already closed after the first.
            platform.TouchPanel.DoDown(touch);
            Assert.Equal(new[] {"hide"}, hidden);

            // Once the tooltip is hidden, a click raises RewardClicked again and the count reaches
            // 2.
            button.DoClick();
            Assert.Equal(2, clicks);
        }

        [Fact]
        public void ABlankScenesButtonsHaveTheirOwnPlacesAndATouchLiftedOnOneClicksItAlone()
        {
            var platform = new AndroidPlatform(null, new AndroidPlatformOptions());
            var game = new Game(platform);
            var clicked = new List<int>();
            // Machine ids 1 and 3 each get their own blank icon scene added to the game, and the
            // click action records the machine id it is given.
            var buttons = new[] {1, 3}.Select(id =>
            {
                var icon = new LobbyIconDownloadingUiControl(new ControlNode(game) {Blank = true});
                icon.Initialize();
                icon.SetData(new SlotModel {MachineId = id, ClickAction = (control, machine, location) => clicked.Add(machine)});
                game.Add(icon);
                return icon.SceneObject.FindById<ButtonNode>("IconButton");
            }).ToArray();
            // Turns the centre of the button's touchable area into world coordinates, truncated to
            // whole pixels for the touch panel.
            Point Centre(ButtonNode button)
            {
                var centre = button.CalculateLocalToWorld(new Vector2D(button.TouchableArea.Width / 2f, button.TouchableArea.Height / 2f));
                return new Point((int) centre.X, (int) centre.Y);
            }
            // The second button's centre must lie outside the first button, or the presses below
            // could not tell the two apart.
            Assert.False(buttons[0].IsInPoint(Centre(buttons[1])));

            Press(platform, Centre(buttons[1]), Centre(buttons[1]));
            // This press is dragged 100 pixels right before it is lifted, so it is expected not to
            // click.
            Press(platform, Centre(buttons[1]), new Point(Centre(buttons[1]).X + 100, Centre(buttons[1]).Y));
            // Moving button 1 down 400 pixels checks that hit testing follows the button's new
            // position.
            buttons[0].Position += new Vector2D(0, 400);
            Press(platform, Centre(buttons[0]), Centre(buttons[0]));

            // Only the two presses lifted where they went down count, in press order: 3 first,
            // then 1.
            Assert.Equal(new[] {3, 1}, clicked);
        }

        [Fact]
        public void TouchesHeldInPlaceAreLongTouchesAndQuickStrokesSwipesInTheirDirection()
        {
            var platform = new AndroidPlatform(null, new AndroidPlatformOptions());
            var game = new Game(platform);
            var area = new CheatArea(game, new Size(100, 300), 5, new EventAggregator());
            game.Add(area);
            var gestures = new List<string>();
            area.LongTouch += () => gestures.Add("long");
            area.Swipe += () => gestures.Add("swipe");
            // Swipe directions arrive as SwipeEvent posts on the area's state machine, alongside
            // the plain Swipe event.
            area.StateMachine.EventPosted += e => { if (e is SwipeEvent swipe) gestures.Add(swipe.Direction.ToString()); };

            var held = Press(platform, new Point(100, 100), null);
            game.Tick(TimeSpan.FromMilliseconds(300));
            // The marker lands before "long", so a held touch is not reported as a long touch
            // within its first 300 ms.
            gestures.Add("300 ms");
            game.Tick(TimeSpan.FromMilliseconds(300));
            platform.TouchPanel.DoUp(held, held);
            // A stroke from y 200 up to y 20 with no time passing between down and up is a swipe,
            // reported with direction Up.
            Press(platform, new Point(100, 200), new Point(100, 20));
            var dragged = Press(platform, new Point(100, 100), null);
            // Held 400 ms and then dragged 300 pixels right, this touch adds no long touch and no
            // swipe, as the expected list shows.
            game.Tick(TimeSpan.FromMilliseconds(400));
            platform.TouchPanel.DoMove(dragged, At(new Point(400, 100)));
            platform.TouchPanel.DoUp(dragged, At(new Point(400, 100)));

            Assert.Equal(new[] {"300 ms", "long", "swipe", "Up"}, gestures);
        }

        /// <summary>
        /// Every raw touch here is a finger touch with the same fixed fields; only the location
        /// varies.
        /// </summary>
        private static Touch At(Point location) => new Touch(TouchDeviceType.Finger, true, 1, location, 0);

        /// <summary>A touch put down at the point and, when a release point is given, moved there and lifted.</summary>
        private static Touch Press(AndroidPlatform platform, Point down, Point? up)
        {
            var touch = At(down);
            platform.TouchPanel.DoDown(touch);
            // Without a release point the touch stays down, so the caller can tick time or move it
            // before lifting it.
            if (up == null) return touch;
            // The move to the release point comes before the up, so the gesture sees the distance
            // travelled.
            platform.TouchPanel.DoMove(touch, At(up.Value));
            platform.TouchPanel.DoUp(touch, At(up.Value));
            return touch;
        }
    }
}
