// Stand-in for the engine's Monosyne.Scene.V3.Widgets.ProgressBarNode: a progress bar; nothing is drawn.
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public class ProgressBarNode : WidgetNode
    {
        public ProgressBarNode(Game game) : base(game)
        {
        }

        public Numeric Numeric { get; } = new Numeric();
    }
}
