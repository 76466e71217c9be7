/*
 * Checks that LogSenderWithPopup uploads the .log files from a folder to the configured support
 * URL and then shows a modal popup. The popup reads LOGS SENT, or LOGS NOT SENT when the config
 * holds no URL. A fake stage answers popups at once and records their titles. A loopback HTTP
 * server records the uploads.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BrivaRix.Tests.ClientLibraries;
using Core.Http;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Config;
using Slots.Common.Images;
using Slots.Common.Scene.Components;
using Slots.Common.StagesBase;
using Xunit;
using ZALVETIA.Common.Factory;
using ZALVETIA.Common.UserInterface;
using ZALVETIA.Common.UserInterface.Factory;
using ZALVETIA.Common.UserInterface.GameIconFactory;

namespace BrivaRix.Tests.Zalvetia
{
    public class LogSenderWithPopupTests
    {
        /// <summary>The current screen, which keeps the title of each popup shown on it.</summary>
        private class Stage : IStageHolder, IStage, IViewContext
        {
            public string Shown;
            public IStage CurrentStage => this;
            public CancellationToken StageCancellationToken => CancellationToken.None;
            public IViewContext Screen => this;

            /// <summary>
            /// Reads the title from the Popup/Title node and returns the default result at once, so
            /// the sender never waits for a player.
            /// </summary>
            public Task<T> ShowModalPopupV3Async<T>(IContentViewWithResult<T> popup, CancellationToken cancellationToken,
                INodeShowingProcessorsBuilder builder = null)
            {
                Shown = popup.Content.FindById<ControlNode>("Popup").FindById<BitmapTextNode>("Title").TextRenderer.Text;
                return Task.FromResult(default(T));
            }

            /// <summary>
            /// Throws so that a non-modal popup fails the test.
            /// </summary>
            public Task<T> ShowPopupV3Async<T>(IContentViewWithResult<T> popup, CancellationToken cancellationToken) =>
                throw new InvalidOperationException("the log popup is modal");
        }

        [Fact]
        public async Task TheLogFilesGoToTheSupportAddressAndThePlayerIsToldTheyWent()
        {
            using var server = new LoopbackServer(_ => new LoopbackServer.Reply());
            var logs = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(logs, "Log.log"), "line one\n");
            // A file without the .log extension is left out, which the single recorded body "line
            // one\n" confirms.
            File.WriteAllText(Path.Combine(logs, "notes.txt"), "not a log");
            var stage = new Stage();
            var game = new Monosyne.Game();
            LogSenderWithPopup sender = null;
            // The lazy factory captures the sender variable and is built only when first used
            // during SendLogsAsync, after sender has been assigned, so it receives the real sender
            // instead of null.
            var factory = new Lazy<IScreenFactory>(() => new ScreenFactory(game, new SoundManager(new SoundPlayerNode(game)), sender,
                new GameIconRemoteController(game, () => null, new ImagePathProvider()), null, () => null));
            var http = new HttpClientFactory(new HttpClientHandlerFactory(), new IDelegatingHandlerFactory[0]);
            sender = new LogSenderWithPopup(factory, stage, http,
                new DynamicConfig("{\"servers\":{\"support_logs_url\":\"" + server.Url + "logs\"}}"), logs);

            await sender.SendLogsAsync();
            Assert.Equal("LOGS SENT", stage.Shown);
            Assert.Equal("line one\n", Assert.Single(server.Requests).Body);

            // With an empty config there is no URL, so the sender reports failure and makes no
            // request, leaving the server's count at one.
            await new LogSenderWithPopup(factory, stage, http, new DynamicConfig("{}"), logs).SendLogsAsync();
            Assert.Equal("LOGS NOT SENT", stage.Shown);
            Assert.Single(server.Requests);
        }
    }
}
