// Stand-in for the engine's Monosyne.Scene.V3.TextureRendererNode: a texture renderer; nothing is drawn.
namespace Monosyne.Scene.V3
{
    public class TextureRendererNode : AbstractNode
    {
        public TextureRendererNode(Game game) : base(game)
        {
        }
    }
}
