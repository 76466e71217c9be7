// Stand-in for the engine's Monosyne.Scene.V3.Widgets.AbstractTextEditorNode<,>: the generic text editor widget,
// whatever nodes show its text and its caret; it keeps the text typed.
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public abstract class AbstractTextEditorNode<TTextNode, TCaretNode> : WidgetNode
    {
        protected AbstractTextEditorNode(Game game) : base(game)
        {
        }

        public string Text { get; set; }
    }
}
