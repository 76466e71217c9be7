// Stand-in for the engine's Monosyne.Scene.V3.MultilineBitmapTextNode: a text of several lines in a bitmap font;
// the text is kept, nothing is drawn.
using Monosyne.Renderers;

namespace Monosyne.Scene.V3
{
    public class MultilineBitmapTextNode : BitmapTextNode
    {
        public MultilineBitmapTextNode(Game game) : base(game)
        {
        }

        public ITextRenderer TextBlockRenderer => TextRenderer;
    }
}
