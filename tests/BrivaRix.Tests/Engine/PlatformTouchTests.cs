using System.Collections.Generic;
using Monosyne;
using Monosyne.Events;
using Monosyne.Input;
using Monosyne.Platform.Android;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Xunit;
using ZALVETIA.Common.UI.UserInterface.ReelTravelers.Map;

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
            root.FindById<ControlNode>("rewardItems").StateMachine.EventPosted += e => hidden.Add(((ParamEvent<string>) e).Param);
            var button = root.FindById<ButtonNode>("rewardtBtn");

            button.DoClick();
            button.DoClick();
            Assert.Equal(1, clicks);
            Assert.Empty(hidden);

            var touch = new Touch(TouchDeviceType.Finger, true, 1, new Point(10, 10), 0);
            platform.TouchPanel.DoDown(touch);
            platform.TouchPanel.DoDown(touch);
            Assert.Equal(new[] {"hide"}, hidden);

            button.DoClick();
            Assert.Equal(2, clicks);
        }
    }
}
