// Stand-in for the engine's Monosyne.Graphics.IGraphicsDevice: the graphics device and its immediate context; it
// reports when its context is ready and when it is lost (textures must then be made anew).
using System;

namespace Monosyne.Graphics
{
    public interface IGraphicsDevice
    {
        event EventHandler DeviceReady;

        event EventHandler DeviceLost;

        DeviceContext ImmediateContext { get; }

        /// <summary>A texture of the size made from the pixels at data, which need only stay valid for the call.</summary>
        T CreateTexture<T>(SurfaceFormat format, int width, int height, bool mipMap, System.IntPtr data) where T : Texture2D, new();
    }
}
