// Stand-in for the engine's Monosyne.Renderers.TextureRenderer: what a texture is drawn with: the texture, the part
// of it drawn (SourceFrame) and the size it is drawn at (SourceDimension, zero for the texture's own); nothing is drawn.
using Monosyne.Graphics;

namespace Monosyne.Renderers
{
    public class TextureRenderer
    {
        public Texture2D Texture { get; set; }

        public Rectangle SourceFrame { get; set; }

        public Size SourceDimension { get; set; }
    }
}
