// Stand-in for the engine's Monosyne.Scene.V2ToV3Migration.SceneObject2Node: a V2 scene object that holds a V3
// node, so that a V3 subtree can hang in a V2 tree; it updates the node with itself and holds named actions.
using System.Collections.Generic;
using Monosyne.Actions;
using Monosyne.Models;
using Monosyne.Scene.Components;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V2ToV3Migration
{
    public class SceneObject2Node : SceneObject, IControlComponentHolder
    {
        public SceneObject2Node(Game game, AbstractNode node) : base(game)
        {
            Node = node;
        }

        public AbstractNode Node { get; }

        public IDictionary<string, AbstractAction> ActionsCollection { get; } = new Dictionary<string, AbstractAction>();

        public override void Update(GameTime gameTime, TransformModel transformModel, ColorCorrectionModel colorCorrectionModel, AbstractModel[] customModels)
        {
            base.Update(gameTime, transformModel, colorCorrectionModel, customModels);
            if (!Node.Active) return;
            var handed = (AbstractModel[]) customModels.Clone();
            handed[ColorCorrectionModel.IntType] = ColorCorrectionModel;
            Node.Update(gameTime, TransformModel, handed);
        }
    }
}
