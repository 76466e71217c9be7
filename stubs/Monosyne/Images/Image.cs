// Stand-in for the engine's Monosyne.Images.Image: a decoded picture, its pixels held in memory that stays put until
// the image is disposed, with their format and size.
using System;
using System.Runtime.InteropServices;
using Monosyne.Graphics;

namespace Monosyne.Images
{
    public class Image : IDisposable
    {
        private readonly SurfaceFormat _format;
        private readonly int _width;
        private readonly int _height;
        private GCHandle _pixels;

        public Image(byte[] pixels, SurfaceFormat format, int width, int height)
        {
            _pixels = GCHandle.Alloc(pixels, GCHandleType.Pinned);
            _format = format;
            _width = width;
            _height = height;
        }

        /// <summary>The address of the pixels, valid until the image is disposed.</summary>
        public IntPtr GetData() => _pixels.AddrOfPinnedObject();

        public SurfaceFormat GetFormat() => _format;

        public int GetWidth() => _width;

        public int GetHeight() => _height;

        public void Dispose()
        {
            if (_pixels.IsAllocated) _pixels.Free();
        }
    }
}
