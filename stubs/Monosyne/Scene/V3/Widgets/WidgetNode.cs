// Stand-in for the engine's Monosyne.Scene.V3.Widgets.WidgetNode: a control that can be touched.
namespace Monosyne.Scene.V3.Widgets
{
    public class WidgetNode : ControlNode
    {
        public WidgetNode(Game game) : base(game)
        {
        }

        public WidgetNode(Game game, int capacity) : base(game, capacity)
        {
        }

        public bool Disabled { get; set; }

        public Rectangle TouchableArea { get; set; }
    }
}
