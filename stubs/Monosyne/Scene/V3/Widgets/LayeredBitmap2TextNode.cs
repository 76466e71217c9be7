// Stand-in for the engine's Monosyne.Scene.V3.Widgets.LayeredBitmap2TextNode: a text in layered bitmap fonts; the text is kept, nothing is drawn.
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public class LayeredBitmap2TextNode : BitmapTextNode
    {
        public LayeredBitmap2TextNode(Game game) : base(game)
        {
        }
    }
}
