// Stand-in for the engine's Monosyne.Scene.V2ToV3Migration.SceneObject2Node: a V2 scene object that holds a V3
// node, so that a V3 subtree can hang in a V2 tree; it updates the node with itself.
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V2ToV3Migration
{
    public class SceneObject2Node : SceneObject
    {
        public SceneObject2Node(Game game, AbstractNode node) : base(game)
        {
            Node = node;
        }

        public AbstractNode Node { get; }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (Node.Active) Node.Update(gameTime);
        }
    }
}
