// Stand-in for the engine's Monosyne.Scene.V3.SpriteNode: a sprite; nothing is drawn.
namespace Monosyne.Scene.V3
{
    public class SpriteNode : AbstractNode
    {
        public SpriteNode(Game game) : base(game)
        {
        }
    }
}
