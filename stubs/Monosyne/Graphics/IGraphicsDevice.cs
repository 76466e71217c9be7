// Stand-in for the engine's Monosyne.Graphics.IGraphicsDevice: the graphics device and its immediate context.
namespace Monosyne.Graphics
{
    public interface IGraphicsDevice
    {
        DeviceContext ImmediateContext { get; }

        /// <summary>A texture of the size made from the pixels at data, which need only stay valid for the call.</summary>
        T CreateTexture<T>(SurfaceFormat format, int width, int height, bool mipMap, System.IntPtr data) where T : Texture2D, new();
    }
}
