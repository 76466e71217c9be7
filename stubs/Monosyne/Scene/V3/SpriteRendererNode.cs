// Stand-in for the engine's Monosyne.Scene.V3.SpriteRendererNode: a sprite renderer; nothing is drawn.
namespace Monosyne.Scene.V3
{
    public class SpriteRendererNode : AbstractNode
    {
        public SpriteRendererNode(Game game) : base(game)
        {
        }
    }
}
