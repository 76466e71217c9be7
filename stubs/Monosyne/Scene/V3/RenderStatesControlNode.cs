// Stand-in for the engine's Monosyne.Scene.V3.RenderStatesControlNode: a control node whose subtree is drawn with
// its render states; nothing is drawn.
using Monosyne.Scene.Components;

namespace Monosyne.Scene.V3
{
    public class RenderStatesControlNode : ControlNode
    {
        public RenderStatesControlNode(Game game) : base(game)
        {
        }

        public RenderStatesComponent RenderStates { get; } = new RenderStatesComponent();
    }
}
