// Stand-in for the engine's Monosyne.Scene.V3.ControlNode: the container node that scenes are built of.
namespace Monosyne.Scene.V3
{
    public class ControlNode : ContainerNode
    {
        public ControlNode(Game game) : base(game)
        {
        }

        public ControlNode(Game game, int capacity) : base(game, capacity)
        {
        }
    }
}
