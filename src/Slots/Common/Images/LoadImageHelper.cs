using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Core.Http;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Models;
using XLog;

namespace Slots.Common.Images
{
    /// <summary>
    /// Downloads images and puts each into its holder as a web image node. A load answers false when the
    /// image could not be had (bad answer, no network, cancelled, or the helper disposed); nothing changes in
    /// the holder then.
    /// </summary>
    public class LoadImageHelper : ILoadImageHelper
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(LoadImageHelper));

        private readonly Game _game;
        private readonly HttpClient _client;
        private readonly CancellationTokenSource _disposed = new CancellationTokenSource();

        public LoadImageHelper(Game game, HttpClientFactory httpClientFactory)
        {
            _game = game;
            _client = httpClientFactory.Create();
        }

        public string Tag { get; set; }

        /// <summary>Loads the image into the holder; with clearHolder the holder's children are disposed first,
        /// so the image is its only child.</summary>
        public async Task<bool> LoadImageAsync(ContainerNode holder, string url, bool clearHolder = false, CancellationToken token = default)
        {
            byte[] body;
            try
            {
                using (var source = CancellationTokenSource.CreateLinkedTokenSource(token, _disposed.Token))
                {
                    body = await _client.GetByteArrayAsync(url, source.Token).ConfigureAwait(false);
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException || e is ObjectDisposedException)
            {
                Log.Warn($"{Tag}: image {url} not loaded: {e.Message}");
                return false;
            }

            if (_disposed.IsCancellationRequested || token.IsCancellationRequested || holder.IsDisposed)
            {
                return false;
            }

            if (clearHolder)
            {
                holder.RemoveAllChildren(Monosyne.Components.ComponentRemoveMode.Dispose);
            }

            holder.Add(new WebImageNode(_game) { Stream = new MemoryStream(body) });
            return true;
        }

        /// <summary>Cancels the loads still running.</summary>
        public void Dispose()
        {
            if (_disposed.IsCancellationRequested)
            {
                return;
            }

            _disposed.Cancel();
            _client.Dispose();
        }
    }
}
