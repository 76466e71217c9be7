// Stand-in for the engine's Monosyne.Scene.V3.BitmapTextNode: a text in a bitmap font; the text is kept, nothing is drawn.
namespace Monosyne.Scene.V3
{
    public class BitmapTextNode : AbstractTextRendererNode
    {
        public BitmapTextNode(Game game) : base(game)
        {
        }
    }
}
