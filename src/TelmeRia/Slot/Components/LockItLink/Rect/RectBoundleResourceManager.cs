/*
 * Keeps a pool of reusable rectangular bundle UI instances matched by size. PrepareBoundlesAsync
 * fills the pool ahead of time. TakeAsync hands out a pooled bundle of equal size or creates a new
 * one, and Release detaches a bundle from its scene parent and returns it to the pool. Reset and
 * Dispose dispose only bundles currently in the pool, not ones taken and not released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using Slots.Common.Utils;
using Monosyne;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Components.LockItLink.Rect
{
    internal class RectBoundleResourceManager : IDisposable
    {
        private readonly SlotUiControlFactory _uiControlFactory;
        private readonly IList<IRectLockItLinkBoundle> _boundlePool = new List<IRectLockItLinkBoundle>();

        public RectBoundleResourceManager(SlotUiControlFactory uiControlFactory) => _uiControlFactory = uiControlFactory;

        public async Task PrepareBoundlesAsync(IEnumerable<Size> boundleSizes, CancellationToken token) =>
            (await Task.WhenAll(boundleSizes.Select(x => CreateBoundleAsync(x, token))))
                .ForEach(x => _boundlePool.Add(x));

        public async Task<IRectLockItLinkBoundle> TakeAsync(Size boundleSize, CancellationToken token)
        {
            // The first bundle with an equal size is removed from the pool, so it is handed out
            // only once until released.
            var ret = _boundlePool.FirstOrDefault(i => i.BoundleSize.Equals(boundleSize));
            if (ret != null)
            {
                _boundlePool.Remove(ret);
                return ret;
            }
            return await CreateBoundleAsync(boundleSize, token);
        }

        public void Release(IRectLockItLinkBoundle boundle)
        {
            // Detaching the node leaves the pooled bundle without a parent, ready to be attached
            // elsewhere on reuse.
            boundle.BoundleRoot.Parent?.RemoveChild(boundle.BoundleRoot);
            _boundlePool.Add(boundle);
        }

        private async Task<IRectLockItLinkBoundle> CreateBoundleAsync(Size boundleSize, CancellationToken token)
        {
            // Width and height are passed to the factory to build the control at that size.
            var instance = await _uiControlFactory.CreateAndInitializeAsync<RectLockItLinkBoundleUiControl>(token, boundleSize.Width, boundleSize.Height);
            instance.ThrowCanceledIfNull();
            return new RectLockItLinkBoundle(instance, boundleSize);
        }

        public void Reset()
        {
            _boundlePool.ForEach(x => x.Dispose());
            _boundlePool.Clear();
        }

        public void Dispose() => Reset();
    }
}
