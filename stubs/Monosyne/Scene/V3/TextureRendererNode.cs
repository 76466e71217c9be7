// Stand-in for the engine's Monosyne.Scene.V3.TextureRendererNode: a texture renderer; nothing is drawn.
using Monosyne.Renderers;

namespace Monosyne.Scene.V3
{
    public class TextureRendererNode : AbstractNode
    {
        public TextureRendererNode(Game game) : base(game)
        {
        }

        public TextureRenderer TextureRenderer { get; } = new TextureRenderer();
    }
}
