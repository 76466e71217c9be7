/*
 * Runs the lobby icon chain against an in-process HTTP handler. DynamicIconManager asks
 * IconImageProvider, which asks GameIconRemoteController, which loads machine images through
 * LoadImageHelper and HttpClientFactory. The handler serves two bytes only for game 7's icon and
 * 404 for everything else. One queued icon therefore gets its image, and the other is left
 * untouched.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Core.Http;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Images;
using Slots.Common.Models;
using Xunit;
using ZALVETIA.Common.UI.Model.Rooms;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using ZALVETIA.Common.UserInterface.GameIconFactory.Common;
using ZALVETIA.Common.UserInterface.Lobby.Items;

namespace BrivaRix.Tests.Start
{
    public class LobbyIconTests
    {
        /// <summary>
        /// Acts both as the handler factory and as the handler it hands out. Only the path
        /// /content/game_icons/7.png answers 200.
        /// </summary>
        private sealed class IconServer : HttpMessageHandler, IHttpMessageHandlerFactory
        {
            public HttpMessageHandler Create() => this;

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
                Task.FromResult(request.RequestUri.AbsolutePath == "/content/game_icons/7.png"
                    ? new HttpResponseMessage(HttpStatusCode.OK) { Content = new ByteArrayContent(new byte[] { 1, 2 }) }
                    : new HttpResponseMessage(HttpStatusCode.NotFound));
        }

        /// <summary>
        /// Set completes with the first node given to SetIcon, so a test can await the icon being
        /// filled.
        /// </summary>
        private sealed class Icon : IDynamicIcon
        {
            public Icon(int slotId) => SlotId = slotId;
            public int SlotId { get; }
            public bool IsFeatured => false;
            public TaskCompletionSource<AbstractNode> Set { get; } = new TaskCompletionSource<AbstractNode>();
            public void SetIcon(AbstractNode icon) => Set.TrySetResult(icon);
        }

        [Fact]
        public async Task AQueuedIconGetsItsMachinesImageFromTheContentAddressAndAMissingImageLeavesItAsItIs()
        {
            var game = new Game();
            var factory = new HttpClientFactory(new IconServer(), new IDelegatingHandlerFactory[0]);
            // The requested icon paths lie under this content address, which is what lets the
            // handler's path check match game 7.
            var paths = new ImagePathProvider { ContentUrl = "http://127.0.0.1/content/" };
            var remote = new GameIconRemoteController(game, () => new LoadImageHelper(game, factory), paths);
            var manager = new DynamicIconManager(new IconImageProvider(remote));
            var missing = new Icon(8);
            var found = new Icon(7);

            manager.QueueIcon(missing);
            manager.QueueIcon(found);

            // The icon for 7 receives a container holding one WebImageNode whose stream is the two
            // served bytes. The wait is capped at ten seconds.
            var holder = Assert.IsType<ContainerNode>(await found.Set.Task.WaitAsync(TimeSpan.FromSeconds(10)));
            Assert.Equal(2, Assert.IsType<WebImageNode>(Assert.Single(holder.Children)).Stream.Length);
            // The 404 makes GetMachineIcon give null, and the icon for 8 never gets SetIcon.
            Assert.Null(await remote.GetMachineIcon(8, CancellationToken.None));
            Assert.False(missing.Set.Task.IsCompleted);
        }
    }
}
