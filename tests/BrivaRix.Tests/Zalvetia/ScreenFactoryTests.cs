/*
 * Builds popups and the daily bonus screen through ScreenFactory and drives them through their
 * loaded scene nodes, finding buttons and texts by id and clicking them. Each test makes its own
 * factory over a shared Game and a counting log sender. The daily bonus test spins the wheel,
 * reports the won segment, then ticks frames until the returned task finishes. It then checks
 * where the wheel came to rest and what total is shown.
 */
using System;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Images;
using Xunit;
using ZALVETIA.Common.Factory;
using ZALVETIA.Common.Model.DailyBonus;
using ZALVETIA.Common.UserInterface.DailyBonus;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using ZALVETIA.Common.UserInterface.Popups;

namespace BrivaRix.Tests.Zalvetia
{
    public class ScreenFactoryTests
    {
        /// <summary>
        /// Counts SendLogsAsync calls and completes at once.
        /// </summary>
        private class LogSender : ZALVETIA.Common.UserInterface.ILogSenderWithPopup
        {
            public int Sent;
            public Task SendLogsAsync()
            {
                Sent++;
                return Task.CompletedTask;
            }
        }

        private readonly Game _game = new Game();
        private readonly LogSender _logSender = new LogSender();

        private ScreenFactory Factory() =>
            new ScreenFactory(_game, new SoundManager(new SoundPlayerNode(_game)), _logSender,
                new GameIconRemoteController(_game, () => null, new ImagePathProvider()), null, () => null);

        [Fact]
        public async Task TheReconnectPopupIsBuiltFromItsSceneAndClosesOnReconnect()
        {
            var popup = (ReconnectPopup) await Factory().ReconnectPopup();
            ReconnectPopupResult? result = null;
            popup.OnClosed += r => result = r;
            var reconnect = popup.SceneObject.FindById<ControlNode>("Reconnect");
            reconnect.FindById<ButtonNode>("ReconnectBtn").DoClick();

            // After the reconnect click the close button is hidden and the popup closes with the
            // Reconnect result.
            Assert.False(reconnect.FindById<ButtonNode>("CloseBtn").Visible);
            Assert.Equal(ReconnectPopupResult.Reconnect, result);
        }

        [Fact]
        public async Task APresetGenericPopupShowsItsMessageAndItsOkButtonClosesItWithTrue()
        {
            var popup = (GenericPopup) await Factory().ExitPopup();
            bool? result = null;
            popup.OnClosed += r => result = r;
            var node = popup.SceneObject.FindById<ControlNode>("Popup");

            Assert.Equal("EXIT", node.FindById<BitmapTextNode>("Title").TextRenderer.Text);
            // The preset fills the title and button labels, and the unused second text line is
            // hidden.
            Assert.False(node.FindById<BitmapTextNode>("line1").Visible);
            Assert.Equal("NO", node.FindById<ButtonNode>("CancelBtn").FindById<BitmapTextNode>("BtnName").TextRenderer.Text);
            Assert.False(popup.HasNoChoices);
            node.FindById<ButtonNode>("OkBtn").DoClick();
            Assert.True(result);
        }

        [Fact]
        public async Task APopupWithoutButtonsOrCloseButtonLeavesNoChoice()
        {
            // With neither buttons nor a close button the popup reports HasNoChoices, the opposite
            // of the exit popup above.
            Assert.True((await Factory().PurchaseInProgressPopup()).HasNoChoices);
        }

        [Fact]
        public async Task TheDailyBonusWheelTurnsOnToRestWithTheWonSegmentUnderThePointer()
        {
            var screen = (DailyBonusScreen) await Factory().DailyBonusAsync();
            var wheel = screen.SceneObject.FindById<ControlNode>("DailyBonus").FindById<ControlNode>("Wheel");
            // Segment 3 is placed at 90 degrees, so the rest angle depends on where that segment
            // sits.
            wheel.FindById<ControlNode>("Segment3").TransformModel.Angle = 90;
            screen.SceneObject.FindById<ControlNode>("DailyBonus").FindById<ButtonNode>("SpinBtn").DoClick();
            // Half a second of spin at 36 degrees per 0.1 second turns the wheel to 180 degrees
            // before the result is known.
            screen.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.5)));

            var rested = screen.FinishWithSegmentAsync(new DailyBonusWinInfo { SegmentId = 3, DailyBonusAmount = 100, Multiplier = 2 });
            var frames = 0;
            // The cap of 100 frames makes a wheel that never comes to rest fail the assertion
            // below instead of looping forever; frames ends as the number of updates run.
            while (!rested.IsCompleted && frames++ < 100)
                screen.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.1)));

            // The angle is normalised with ((a % 360) + 360) % 360 because C# % keeps the sign of
            // the angle: -90 % 360 is -90, and adding 360 then taking % 360 gives 270, whatever
            // the number of whole turns.
            Assert.True(rested.IsCompleted);
            // From 180 it turns on 90 degrees and a whole turn, 36 degrees a frame, to rest at -90 (270).
            Assert.Equal(270, ((wheel.TransformModel.Angle % 360) + 360) % 360, 3);
            // 90 + 360 = 450 degrees at 36 a frame is 12.5 frames, so the range 12 to 14 allows
            // for the partial frame.
            Assert.InRange(frames, 12, 14);
            // The total is DailyBonusAmount 100 times Multiplier 2.
            Assert.Equal("200", screen.SceneObject.FindById<ControlNode>("DailyBonus").FindById<ControlNode>("ScoreBar")
                .FindById<BitmapTextNode>("TotalWinAmount").TextRenderer.Text);
        }
    }
}
