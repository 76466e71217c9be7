// Stand-in for the engine's Monosyne.Scene.V3.Layout.TextLayoutElementNode: a layout element that holds a text.
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Layout
{
    public class TextLayoutElementNode : BoundsLayoutElementNode
    {
        public TextLayoutElementNode(Game game) : base(game)
        {
        }
    }
}
