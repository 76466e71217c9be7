// Stand-in for the engine's Monosyne.Scene.V3.TtfTextNode: a node that shows a text in a TrueType font; the text is
// kept, nothing is drawn.
namespace Monosyne.Scene.V3
{
    public class TtfTextNode : AbstractTextRendererNode
    {
        public TtfTextNode(Game game) : base(game)
        {
        }
    }
}
