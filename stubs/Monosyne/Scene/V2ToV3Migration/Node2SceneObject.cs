// Stand-in for the engine's Monosyne.Scene.V2ToV3Migration.Node2SceneObject: a V3 node that holds a V2 scene
// object, so that a V2 subtree can hang in a V3 tree; it updates the object with itself.
using Monosyne.Models;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V2ToV3Migration
{
    public class Node2SceneObject : ContainerNode
    {
        public Node2SceneObject(Game game, SceneObject sceneObject) : base(game)
        {
            SceneObject = sceneObject;
            sceneObject.Holder = this;
        }

        public SceneObject SceneObject { get; }

        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            base.Update(time, transformModel, customModels);
            if (SceneObject.Active)
                SceneObject.Update(time, TransformModel, customModels[ColorCorrectionModel.IntType] as ColorCorrectionModel, customModels);
        }
    }
}
