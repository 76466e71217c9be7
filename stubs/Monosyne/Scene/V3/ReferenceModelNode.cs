// Stand-in for the engine's Monosyne.Scene.V3.ReferenceModelNode: a node that draws a model; nothing is drawn.
namespace Monosyne.Scene.V3
{
    public class ReferenceModelNode : AbstractNode
    {
        public ReferenceModelNode(Game game) : base(game)
        {
        }

        public ReferenceModelNode(Game game, int capacity) : base(game, capacity)
        {
        }
    }
}
