// Stand-in for the engine's Monosyne.Scene.V3.Layout.SpriteLayoutElementNode: a layout element shown as a sprite;
// nothing is drawn.
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Layout
{
    public class SpriteLayoutElementNode : BoundsLayoutElementNode
    {
        public SpriteLayoutElementNode(Game game) : base(game)
        {
        }
    }
}
