// Stand-in for the engine's Monosyne.Scene.V3.RenderStatesNode: a container node whose subtree is drawn with its
// render states; nothing is drawn.
using Monosyne.Scene.Components;

namespace Monosyne.Scene.V3
{
    public class RenderStatesNode : ContainerNode
    {
        public RenderStatesNode(Game game) : base(game)
        {
        }

        public RenderStatesComponent RenderStates { get; } = new RenderStatesComponent();

        public RenderStatesComponent RenderStatesComponent => RenderStates;
    }
}
