using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Xunit;
using ZALVETIA.Common.Factory;
using ZALVETIA.Common.UserInterface.Popups;

namespace BrivaRix.Tests.Zalvetia
{
    public class ScreenFactoryTests
    {
        private class LogSender : ZALVETIA.Common.UserInterface.ILogSenderWithPopup
        {
            public Task SendLogsAsync() => Task.CompletedTask;
        }

        [Fact]
        public async Task TheReconnectPopupIsBuiltFromItsSceneAndClosesOnReconnect()
        {
            var game = new Game();
            var factory = new ScreenFactory(game, new SoundManager(new SoundPlayerNode(game)), new LogSender());

            var popup = (ReconnectPopup) await factory.ReconnectPopup();
            ReconnectPopupResult? result = null;
            popup.OnClosed += r => result = r;
            var reconnect = popup.SceneObject.FindById<ControlNode>("Reconnect");
            reconnect.FindById<ButtonNode>("ReconnectBtn").DoClick();

            Assert.False(reconnect.FindById<ButtonNode>("CloseBtn").Visible);
            Assert.Equal(ReconnectPopupResult.Reconnect, result);
        }
    }
}
