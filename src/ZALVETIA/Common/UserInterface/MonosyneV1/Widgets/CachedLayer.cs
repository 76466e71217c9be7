/*
 * Serves grid images by index from a bounded texture cache and fetches missing ones in batches.
 * GetData returns a cached SpriteFrameSheet. On a miss that both the cache and the optional
 * DataContainer report as needed, it asks the page creator for a batch of indices around the
 * requested one and raises RequestData on a background task with a TransferContext. Images pushed
 * through that context are marshalled onto the game thread and cached. Ending the context clears
 * the running batch asynchronously and then starts any index that was deferred meanwhile. Only one
 * batch runs at a time, and device loss, device ready and FlushCache all empty the cache and
 * cancel the batch.
 */
using System;
using Monosyne.Images;
using Monosyne.Utils;
using Monosyne.MVC;
using Index = Monosyne.MVC.Index;
using Monosyne.Graphics;
using Monosyne.Platform;
using Monosyne.Threading;
using System.Threading.Tasks;
using System.Threading;
using System.Runtime.InteropServices;
using Monosyne.Sprite;
using Monosyne.Debugging;

namespace ZALVETIA.Common.UserInterface.MonosyneV1.Widgets
{
    public class CachedLayer : IDataConsumer, IDisposable
    {
        /// <summary>
        /// Raised from a task started by _taskFactory, not from the calling thread. The handler
        /// must eventually call End on the context, because no new batch can start while
        /// _currentTransfer is set, unless the batch is cancelled.
        /// </summary>
        public event Action<TransferContext<Image>> RequestData;
        /// <summary>
        /// Raised on the game thread after a real image is cached, but not when a null image is
        /// replaced by the stub.
        /// </summary>
        public event Action<Index> DataChanged;
        public event Action CacheFlushed;

        /// <summary>
        /// Kept in fields so Dispose can remove the same handler instances from the device events.
        /// </summary>
        private WeakEventHandler<IGraphicsDevice, CachedLayer> _gfxDeviceContextualReadyHandler;
        private WeakEventHandler<IGraphicsDevice, CachedLayer> _gfxDeviceContextualLostHandler;

        private IThreadEnvironment _threadEnv;
        private IGraphicsDevice _device;

        private ImagesCache _cache;

        private IPageCreator _pageCreator;

        private TaskFactory _taskFactory;

        private CancellationTokenSource _tokenSource;

        /// <summary>
        /// Non-null while a batch is in flight, and it acts as the single-batch gate checked by
        /// BeginTransferData.
        /// </summary>
        private TransferContext<Image> _currentTransfer;
        /// <summary>
        /// Holds one deferred index that missed the running batch. A default Index (Model null)
        /// means none. Each new miss overwrites the previous one, so only the latest is retried.
        /// </summary>
        private Index _lastRequested;

        /// <summary>
        /// Side length in pixels of the placeholder cached for an index whose image arrives as
        /// null.
        /// </summary>
        const int StubImageSize = 16;

        /// <summary>
        /// Pinned 16×16 RGBA buffer (16*16*4 = 1024 bytes), whose address is handed to the cache as
        /// the stub's pixel data. It is freed in Dispose.
        /// </summary>
        private GCHandle _imageBufferHandle;

        public CachedLayer(IPlatform platform, IPageCreator pageCreator, IDataConsumer dataContainer, int cacheSize)
        {
            _pageCreator = pageCreator;
            // GetPage filters indices through its DataContainer, so pages only ever contain
            // indices this layer's NeedData accepts.
            _pageCreator.DataContainer = this;

            byte[] stubImageBuffer = new byte[StubImageSize * StubImageSize * 4];
            // Pinned so that AddrOfPinnedObject returns an address that stays valid for every stub
            // upload.
            _imageBufferHandle = GCHandle.Alloc(stubImageBuffer, GCHandleType.Pinned);
            
            // LongRunning asks the scheduler for a dedicated thread for each RequestData call
            // instead of a pool thread, and DenyChildAttach keeps tasks started by handlers from
            // attaching to it.
            _taskFactory = new TaskFactory(
                TaskCreationOptions.DenyChildAttach | TaskCreationOptions.LongRunning,
                TaskContinuationOptions.None);

            _threadEnv = platform.GameThreadEnvironment;
            _device = platform.GraphicsDevice;

            _gfxDeviceContextualReadyHandler = WeakEventHandler.Make<IGraphicsDevice, CachedLayer>(_device, this, (c) => c.OnGfxContextualReady(), (s, e) => s.DeviceReady -= e);
            _gfxDeviceContextualLostHandler = WeakEventHandler.Make<IGraphicsDevice, CachedLayer>(_device, this, (c) => c.OnGfxContextualLost(), (s, e) => s.DeviceLost -= e);
            _device.DeviceReady += _gfxDeviceContextualReadyHandler;
            _device.DeviceLost += _gfxDeviceContextualLostHandler;

            DataContainer = dataContainer;
            _cache = new ImagesCache(_device, cacheSize);
        }

        /// <summary>
        /// Returns null on a miss. The caller learns of the image later through DataChanged. A miss
        /// either starts a batch or is remembered as the deferred index.
        /// </summary>
        public SpriteFrameSheet GetData(Index index)
        {
            var result = _cache.GetImage(index);
            if ((result == null) && NeedData(index))
            {
                BeginTransferData(index);
            }
            return result;
        }

        public bool NeedData(Index index)
        {
            // A null DataContainer counts as needing the data, so the check then rests on the
            // cache alone.
            return (_cache.NeedData(index) && ((DataContainer == null) || (DataContainer.NeedData(index))));
        }

        protected void BeginTransferData(Index index)
        {
            if (_currentTransfer == null)
            {
                var page = _pageCreator.GetPage(index);
                // An empty page means every nearby index is already available. No batch starts and
                // the index is not remembered.
                if ((page == null) || (page.Count == 0))
                {
                    return;
                }
                // Each batch gets a fresh token source so that CancelTransferData cancels only
                // that batch.
                _tokenSource = new CancellationTokenSource();
                
                var currentTransfer = new TransferContext<Image>(page, _tokenSource.Token);
                _currentTransfer = currentTransfer;
                _currentTransfer.Transfered += TransferImage;
                _currentTransfer.EndingTransfer += EndTransferData;
                _taskFactory.StartNew(() =>
                {
                    // Skips raising RequestData if the batch was cancelled before the task got to
                    // run.
                    if (_tokenSource.IsCancellationRequested)
                    {
                        return;
                    }
                    if (RequestData != null)
                        RequestData(currentTransfer);
                });
            }
            else
            {
                // An index already inside the running batch will arrive with it. Any other index
                // is deferred until EndTransferData.
                if (!_currentTransfer.Contains(index))
                {
                    _lastRequested = index;
                }
            }
        }

        /// <summary>
        /// Called by TransferContext.End, possibly off the game thread, so the cleanup is queued
        /// with MarshalAsync. The null check covers a batch that was cancelled before this ran.
        /// </summary>
        private void EndTransferData()
        {
            _threadEnv.MarshalAsync(() =>
            {
                if (_currentTransfer != null)
                {
                    _currentTransfer.Transfered -= TransferImage;
                    _currentTransfer.EndingTransfer -= EndTransferData;
                    _currentTransfer = null;
                    if (_lastRequested.Model != null)
                    {
                        var lastRequested = _lastRequested;
                        // Reset before the call so that BeginTransferData can record a fresh
                        // deferral. With _currentTransfer now null, that call starts a new batch,
                        // or nothing if its page comes back empty.
                        _lastRequested = new Index();
                        BeginTransferData(lastRequested);
                    }
                }
            });
        }

        /// <summary>
        /// Detaching the handlers makes late Transfer or End calls from the old context reach
        /// nothing here. The deferred index is dropped even when no batch was running.
        /// </summary>
        private void CancelTransferData()
        {
            if (_currentTransfer != null)
            {
                _tokenSource.Cancel();
                _currentTransfer.Transfered -= TransferImage;
                _currentTransfer.EndingTransfer -= EndTransferData;
                _currentTransfer = null;
            }
            _lastRequested = new Index();
        }

        /// <summary>
        /// Runs the caching on the game thread through Marshal. The _currentTransfer check discards
        /// images of a batch cancelled before the marshalled action ran.
        /// </summary>
        private void TransferImage(Image image, Index index)
        {
            _threadEnv.Marshal(() =>
            {
                if (_currentTransfer != null)
                {
                    if (image != null)
                    {
                        _cache.CacheImage(image.GetData(), image.GetFormat(), image.GetWidth(), image.GetHeight(), index);
                        if (DataChanged != null)
                            DataChanged(index);
                    }
                    else
                    {
                        // Caching the stub for a null image makes NeedData false for that index,
                        // so it is not requested again.
                        _cache.CacheImage(_imageBufferHandle.AddrOfPinnedObject(), SurfaceFormat.Rgba8888, StubImageSize, StubImageSize, index);
                    }        
                }
            });
        }

        /// <summary>
        /// The outer consumer consulted by NeedData. It may be null.
        /// </summary>
        public IDataConsumer DataContainer { get; set; }

        /// <summary>
        /// Textures are dropped and the batch cancelled, but CacheFlushed is not raised here. That
        /// event only follows later through OnGfxContextualReady.
        /// </summary>
        protected void OnGfxContextualLost()
        {
            _cache.RemoveAll();
            CancelTransferData();
        }

        protected void OnGfxContextualReady()
        {
            FlushCache();
        }

        /// <summary>
        /// Clears the cache first so that listeners reacting to CacheFlushed see every index as
        /// needed again.
        /// </summary>
        public void FlushCache()
        {
            _cache.RemoveAll();
            CancelTransferData();
            if (CacheFlushed != null)
            {
                CacheFlushed();
            }
        }

        /// <summary>
        /// Only the pinned handle is freed on this path, since the disposing branch of
        /// Dispose(bool) is skipped.
        /// </summary>
        ~CachedLayer()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CancelTransferData();
                _device.DeviceReady -= _gfxDeviceContextualReadyHandler;
                _device.DeviceLost -= _gfxDeviceContextualLostHandler;
                _cache.Dispose();
            }
            // Free resets the handle stored in the field, so the IsAllocated check stops a second
            // Dispose from freeing it twice.
            if (_imageBufferHandle.IsAllocated)
            {
                _imageBufferHandle.Free();
            }
        }
    }
}
