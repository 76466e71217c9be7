// Stand-in for the engine's Monosyne.Graphics.SurfaceFormat: how the pixels of a texture are laid out.
namespace Monosyne.Graphics
{
    public enum SurfaceFormat
    {
        Rgba8888
    }
}
