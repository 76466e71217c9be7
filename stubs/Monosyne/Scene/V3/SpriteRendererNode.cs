// Stand-in for the engine's Monosyne.Scene.V3.SpriteRendererNode: a node drawn by a sprite renderer; nothing is
// drawn.
using Monosyne.Renderers;

namespace Monosyne.Scene.V3
{
    public class SpriteRendererNode : AbstractNode
    {
        public SpriteRendererNode(Game game) : this(game, new SpriteRenderer())
        {
        }

        protected SpriteRendererNode(Game game, AbstractSpriteRenderer spriteRenderer) : base(game)
        {
            SpriteRenderer = spriteRenderer;
        }

        public AbstractSpriteRenderer SpriteRenderer { get; }
    }
}
