// Stand-in for the engine's Monosyne.Scene.V3.RenderStatesNode: a container node with render states.
namespace Monosyne.Scene.V3
{
    public class RenderStatesNode : ContainerNode
    {
        public RenderStatesNode(Game game) : base(game)
        {
        }
    }
}
