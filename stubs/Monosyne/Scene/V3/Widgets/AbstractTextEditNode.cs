// Stand-in for the engine's Monosyne.Scene.V3.Widgets.AbstractTextEditNode: a widget in which a text is typed.
using Monosyne.Renderers;
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public class AbstractTextEditNode : WidgetNode
    {
        public AbstractTextEditNode(Game game) : base(game)
        {
        }

        public ITextLineRenderer TextLineRenderer { get; } = new TextRenderer();
    }
}
