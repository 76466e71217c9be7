// Stand-in for the engine's Monosyne.Scene.V3.Widgets.ButtonNode: a push button.
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public class ButtonNode : AbstractButtonNode
    {
        public ButtonNode(Game game) : base(game)
        {
        }

        public ButtonNode(Game game, int capacity) : base(game, capacity)
        {
        }
    }
}
