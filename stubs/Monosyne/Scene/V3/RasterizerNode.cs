// Stand-in for the engine's Monosyne.Scene.V3.RasterizerNode: a container whose children are drawn into one
// picture (and clipped to it); nothing is drawn.
namespace Monosyne.Scene.V3
{
    public class RasterizerNode : ContainerNode
    {
        public RasterizerNode(Game game) : base(game)
        {
        }
    }
}
