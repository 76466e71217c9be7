/*
 * Binds a scrolling list to images fetched over HTTP, one per data row. A CachedLayer asks for
 * images in batches through RequestData. Each requested row's data becomes a URI through GetUri,
 * is downloaded through a caching HTTP handler, is decoded at the size taken from the first
 * created scene item, and goes back through the transfer context. Cache changes and flushes become
 * model invalidations so the list redraws, and GetWebImage is the read side used by rows.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UserInterface.MonosyneV1.Widgets;
using Core.Cache;
using Core.Http;
using Messaging;
using Monosyne;
using Monosyne.Images;
using Monosyne.MVC;
using Index = Monosyne.MVC.Index;
using Monosyne.Platform;
using Monosyne.Sprite;

namespace ZALVETIA.Common.UserInterface.Popups
{
    public abstract class SimpleDataViewBindingWithWebImage<TSceneItem, TData> : SimpleDataViewBinding<TSceneItem, TData>, IDataConsumer
        where TSceneItem : IScrollItem, IWebImageInfoProvider
    {
        /// <summary>
        /// Cache capacity used when useDefaultCacheSize is true; otherwise the capacity is one
        /// screen, rowOnScreen times columns.
        /// </summary>
        private const int DefaultCacheSize = 50;
        private bool _isCacheReady = false;
        /// <summary>
        /// Set once, by the first CreateItemByType call; ImageSize reads it through Nullable.Value,
        /// so reading it before any item exists throws InvalidOperationException.
        /// </summary>
        private Size? _imageSize;
        private readonly CachedLayer _imageCache;
        private readonly Game _game;
        protected readonly CacheManager _cachedStreamManager;
        private readonly HttpClientFactory _httpClientFactory;

        protected abstract string GetUri(TData model);

        protected Size ImageSize => _imageSize.Value;

        public bool IsAsync { get; set; }

        protected SimpleDataViewBindingWithWebImage(Game game, int rowOnScreen, int columns, CacheManager cacheManager, HttpClientFactory httpClientFactory, bool useDefaultCacheSize = true)
        {
            _game = game;
            // Example: with useDefaultCacheSize false, 3 rows on screen and 4 columns, the cache
            // holds 12 entries.
            _imageCache = new CachedLayer(_game.Platform,
                new RollingPageCreator(columns, rowOnScreen), this, useDefaultCacheSize ? DefaultCacheSize : (rowOnScreen * columns));

            _cachedStreamManager = cacheManager;
            _httpClientFactory = httpClientFactory;

            _imageCache.RequestData += CachedLayerOnRequestData;
            _imageCache.DataChanged += CachedLayerOnDataChanged;
            _imageCache.CacheFlushed += HandleCacheFlushed;
        }

        private void HandleCacheFlushed()
        {
            if (Model != null)
            {
                Model.Invalidate(0);
            }
        }

        /// <summary>
        /// Only the two list model types are invalidated; an index from any other model is ignored.
        /// </summary>
        private void CachedLayerOnDataChanged(Index index)
        {
            if (index.Model is SimpleListModel<TData> model)
            {
                model.Invalidate(index);
            }

            if (index.Model is WrapSimpleListModel<TData> wrapModel)
            {
                wrapModel.Invalidate(index);
            }
        }

        /// <summary>
        /// Event handler, so it is async void. Rows download one after another, out-of-range rows
        /// are skipped, a cancellation stops the loop, and End runs whether the loop finishes or
        /// breaks.
        /// </summary>
        private async void CachedLayerOnRequestData(TransferContext<Image> transferContext)
        {
            foreach (var idx in transferContext.Indices)
            {
                if (transferContext.CancellationToken.IsCancellationRequested)
                    break;

                if (idx.Row >= 0 && idx.Row < idx.Model.RowsCount)
                {
                    await TransferImage(idx, transferContext);
                }
            }
            transferContext.End();
        }

        private async Task TransferImage(Index idx, TransferContext<Image> transferContext)
        {
            var model = idx.Model.Data(idx);
            if (model == null)
                return;

            // Null row data or an empty URI skips the row without calling Transfer.
            var uri = GetUri((TData) model);
            if (string.IsNullOrEmpty(uri))
                return;

            var cancellationToken = transferContext.CancellationToken;
            if (cancellationToken.IsCancellationRequested)
                return;

            // DownloadImage yields null on any failure, and that null is still passed to Transfer;
            // the image is disposed as soon as Transfer returns.
            using (var image = await DownloadImage(uri, cancellationToken))
            {
                if (cancellationToken.IsCancellationRequested)
                    return;

                transferContext.Transfer(image, idx);
            }
        }

        public void Ready()
        {
            _isCacheReady = true;
            Model?.Invalidate(0);
        }

        /// <summary>
        /// Returns null while IsAsync is set and Ready has not run yet; otherwise returns whatever
        /// the cache holds for the index.
        /// </summary>
        protected SpriteFrameSheet GetWebImage(Index idx)
        {
            if (!_isCacheReady && IsAsync)
            {
                return null;
            }
            return _imageCache.GetData(idx);
        }

        private async Task<Image> DownloadImage(string uri, CancellationToken cancellationToken)
        {
            Stream stream = null;
            try
            {
                // A new client is created per download, wrapped in a CachingHandler over the
                // shared cache manager; ConfigureAwait(false) means the decoding below may run off
                // the calling context.
                stream = await _httpClientFactory.Create(new CachingHandler(_cachedStreamManager))
                                                     .GetStreamAsync(uri)
                                                     .ConfigureAwait(false);

                if (stream == null)
                    return null;

                cancellationToken.ThrowIfCancellationRequested();
                var imageProvider = _game.MediaProviders.GetProvider<Monosyne.Media.IImageProvider>();

                Image image = null;
                try
                {
                    // The target size is ImageSize rounded up to an even number on each side, (w +
                    // 1) & ~1: 127x75 becomes 128x76, and 128 stays 128. A decode failure here is
                    // swallowed so the fallback can run.
                    image = imageProvider.Decode(stream, new ImageOption() { OutSize = new Size(((ImageSize.Width + 2 - 1) & ~(2 - 1)), (ImageSize.Height + 2 - 1) & ~(2 - 1)), Scale = ScaleOption.Hard});
                }
                catch
                {
                    //ignore
                }

                // The fallback decodes at the image's own size and needs the stream rewound, so it
                // runs only on seekable streams.
                if (image == null && stream.CanSeek)
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    image = imageProvider.Decode(stream, new ImageOption() { Scale = ScaleOption.Hard });
                }

                return image;
            }
            catch
            {
                // Any failure, including cancellation or a failed fallback decode, ends as null
                // rather than an exception.
                return null;
            }
            finally
            {
                stream?.Dispose();
            }
        }

        protected override IScrollItem CreateItemByType(Type type)
        {
            var result = base.CreateItemByType(type);
            if (!_imageSize.HasValue)
            {
                var size = ((IWebImageInfoProvider) result).ImageSize;
                // Each side is capped at 128, so an item reporting 200x90 gives 128x90. The cast
                // relies on created items implementing IWebImageInfoProvider.
                _imageSize = new Size(Math.Min(size.Width, 128), Math.Min(size.Height, 128));
            }

            return result;
        }

        protected override void Dispose(bool disposing)
        {
            _imageCache.Dispose();
            base.Dispose(disposing);
        }

        public bool NeedData(Index index)
        {
            return index.Row >= 0 &&
                   index.Row < index.Model.RowsCount;
        }

        public void Reset()
        {
            _imageCache.FlushCache();
        }
    }
}
