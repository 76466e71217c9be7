// Stand-in for the engine's Monosyne.Scene.V3.RenderTargetNode: a node drawn into a render target; nothing is drawn.
namespace Monosyne.Scene.V3
{
    public class RenderTargetNode : ContainerNode
    {
        public RenderTargetNode(Game game) : base(game)
        {
        }
    }
}
