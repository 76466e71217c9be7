// Stand-in for the engine's graphics device: no GPU, only the immediate context's states. Its context is never
// lost, so DeviceReady and DeviceLost are not raised.
using System;

namespace Monosyne.Graphics
{
    public class GraphicsDevice : IGraphicsDevice
    {
        public event EventHandler DeviceReady;

        public event EventHandler DeviceLost;

        public DeviceContext ImmediateContext { get; } = new DeviceContext();

        /// <summary>The texture keeps only its size; the pixels are not read.</summary>
        public T CreateTexture<T>(SurfaceFormat format, int width, int height, bool mipMap, System.IntPtr data) where T : Texture2D, new()
        {
            return new T {Width = width, Height = height};
        }
    }
}
