// Stand-in for the engine's Monosyne.Scene.V3.TextRendererNode: a text node; the text is kept, nothing is drawn.
using Monosyne.Renderers;

namespace Monosyne.Scene.V3
{
    public class TextRendererNode : AbstractTextRendererNode
    {
        public TextRendererNode(Game game) : base(game)
        {
        }

        public ITextLineRenderer TextLineRenderer => TextRenderer.TextLineRenderer;
    }
}
