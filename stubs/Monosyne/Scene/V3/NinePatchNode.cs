// Stand-in for the engine's Monosyne.Scene.V3.NinePatchNode: a nine-patch image; nothing is drawn.
using Monosyne.Renderers;

namespace Monosyne.Scene.V3
{
    public class NinePatchNode : SpriteRendererNode
    {
        public NinePatchNode(Game game) : base(game, new NinePatchRenderer())
        {
        }

        public NinePatchRenderer NinePatchRenderer => (NinePatchRenderer) SpriteRenderer;
    }
}
