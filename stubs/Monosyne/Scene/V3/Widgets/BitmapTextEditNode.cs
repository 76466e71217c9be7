// Stand-in for the engine's Monosyne.Scene.V3.Widgets.BitmapTextEditNode: a text box in a bitmap font.
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public class BitmapTextEditNode : AbstractTextEditNode
    {
        public BitmapTextEditNode(Game game) : base(game)
        {
        }
    }
}
