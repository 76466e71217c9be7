// Stand-in for the engine's Monosyne.Graphics.Texture2D: a texture; no pixels are kept, only its size.
namespace Monosyne.Graphics
{
    public class Texture2D
    {
        public int Width { get; set; }

        public int Height { get; set; }
    }
}
