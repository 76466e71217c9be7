/*
 * Checks LoadImageHelper against an in-process HTTP handler. A failed download returns false and
 * leaves the holder's existing child in place. A successful one replaces the holder's content with
 * a single WebImageNode holding the downloaded bytes.
 */
using System.Linq;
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

namespace BrivaRix.Tests.SlotsCommon
{
    public class LoadImageHelperTests
    {
        /// <summary>
        /// Create returns this same object, so HttpClientFactory routes its requests here. Only
        /// /icon.png answers, with three bytes; every other path gets 404.
        /// </summary>
        private sealed class ImageServer : HttpMessageHandler, IHttpMessageHandlerFactory
        {
            public HttpMessageHandler Create() => this;

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
                Task.FromResult(request.RequestUri.AbsolutePath == "/icon.png"
                    ? new HttpResponseMessage(HttpStatusCode.OK) { Content = new ByteArrayContent(new byte[] { 1, 2, 3 }) }
                    : new HttpResponseMessage(HttpStatusCode.NotFound));
        }

        [Fact]
        public async Task TheImageReplacesTheHolderContentOnlyWhenItLoads()
        {
            var game = new Game();
            var holder = new ContainerNode(game);
            holder.Add(new ContainerNode(game) { Id = "placeholder" });
            var helper = new LoadImageHelper(game, new HttpClientFactory(new ImageServer(), new IDelegatingHandlerFactory[0]));

            // The 404 must leave the placeholder untouched, so after a failed load the holder
            // still shows what it showed before.
            Assert.False(await helper.LoadImageAsync(holder, "http://127.0.0.1/missing.png", true));
            Assert.Equal("placeholder", holder.Children.Single().Id);

            Assert.True(await helper.LoadImageAsync(holder, "http://127.0.0.1/icon.png", true));
            var image = Assert.IsType<WebImageNode>(holder.Children.Single());
            // The reply had three bytes, and the node's stream holds all three.
            Assert.Equal(3, image.Stream.Length);
        }
    }
}
