// Stand-in for the engine's Monosyne.Ext.SceneObjectExtensions: the V2 scene object helpers the game calls.
using Monosyne.Components;
using Monosyne.Scene.V2;

namespace Monosyne.Ext
{
    public static class SceneObjectExtensions
    {
        /// <summary>Takes every child out of the object (disposing them in Dispose mode), then adds the child at the position.</summary>
        public static void SetSingleChild(this SceneObject sceneObject, SceneObject child, ComponentRemoveMode removeMode = ComponentRemoveMode.Dispose, Vector2D pos = default(Vector2D))
        {
            sceneObject.RemoveAllChildren(removeMode);
            child.TransformModel.Position = pos;
            sceneObject.AddChild(child);
        }
    }
}
