// Stand-in for the engine's Monosyne.Scene.V3.AbstractTextRendererNode: a node that shows a text; the text is
// kept, nothing is drawn.
using Monosyne.Renderers;

namespace Monosyne.Scene.V3
{
    public class AbstractTextRendererNode : AbstractNode
    {
        public AbstractTextRendererNode(Game game) : base(game)
        {
        }

        public ITextRenderer TextRenderer { get; } = new TextRenderer();
    }
}
