// Stand-in for the engine's Monosyne.Scene.V3.MovableReferenceRenderNode: a node that draws another node at its own place; nothing is drawn.
namespace Monosyne.Scene.V3
{
    public class MovableReferenceRenderNode : AbstractNode
    {
        public MovableReferenceRenderNode(Game game) : base(game)
        {
        }
    }
}
