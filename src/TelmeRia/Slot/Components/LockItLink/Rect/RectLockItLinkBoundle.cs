/*
 * Pairs a bundle's scene node with the size it was built for; the pool matches bundles on that
 * size, and disposing a bundle disposes its node.
 */
using System;
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Components.LockItLink.Rect
{
    internal class RectLockItLinkBoundle : IRectLockItLinkBoundle, IDisposable
    {
        public AbstractNode BoundleRoot { get; }
        public Size BoundleSize { get; }

        public RectLockItLinkBoundle(RectLockItLinkBoundleUiControl boundle, Size boundleSize)
        {
            BoundleRoot = boundle;
            BoundleSize = boundleSize;
        }

        public void Dispose() => BoundleRoot.Dispose();
    }
}
