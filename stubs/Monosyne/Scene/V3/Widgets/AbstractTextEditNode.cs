// Stand-in for the engine's Monosyne.Scene.V3.Widgets.AbstractTextEditNode: a widget in which a text is typed, on
// the on-screen keyboard it asks for.
using Monosyne.Input;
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

        /// <summary>The on-screen keyboard the box asks for.</summary>
        public SoftInputType SoftInputType { get; set; }

        /// <summary>Opens the platform's on-screen keyboard for the box.</summary>
        public void ShowSoftInput()
        {
            Game?.Platform?.SoftInput.Show();
        }
    }
}
