using System;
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

        /// <summary>
        /// Gives the reconnect scene's nodes as its file would, each under its own parent.
        /// </summary>
        private class SceneScreenFactory : ScreenFactory
        {
            private readonly Game _game;
            public string LoadedPath;

            public SceneScreenFactory(Game game) : base(game, new SoundManager(new SoundPlayerNode(game)), new LogSender())
            {
                _game = game;
            }

            protected override AbstractNode LoadScene(string path, Type rootType)
            {
                LoadedPath = path;
                var root = new ControlNode(_game);
                var reconnect = new ControlNode(_game) { Id = "Reconnect" };
                var reconnectBtn = new ButtonNode(_game) { Id = "ReconnectBtn" };
                reconnectBtn.AddChild(new BitmapTextNode(_game) { Id = "BtnName" });
                root.AddChild(reconnect);
                reconnect.AddChild(new ButtonNode(_game) { Id = "CloseBtn" });
                reconnect.AddChild(reconnectBtn);
                reconnect.AddChild(new BitmapTextNode(_game) { Id = "line0" });
                reconnect.AddChild(new BitmapTextNode(_game) { Id = "line1" });
                return root;
            }
        }

        [Fact]
        public async Task TheReconnectPopupIsBuiltFromItsSceneAndClosesOnReconnect()
        {
            var factory = new SceneScreenFactory(new Game());

            var popup = (ReconnectPopup) await factory.ReconnectPopup();
            ReconnectPopupResult? result = null;
            popup.OnClosed += r => result = r;
            var reconnect = popup.SceneObject.FindById<ControlNode>("Reconnect");
            reconnect.FindById<ButtonNode>("ReconnectBtn").DoClick();

            Assert.Equal("Popups/sceneReconnect.object", factory.LoadedPath);
            Assert.False(reconnect.FindById<ButtonNode>("CloseBtn").Visible);
            Assert.Equal(ReconnectPopupResult.Reconnect, result);
        }
    }
}
