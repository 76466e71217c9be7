// Stand-in for the engine's Monosyne.Scene.V2.RenderTargetSceneObject: a subtree drawn to a texture first; nothing is drawn.
namespace Monosyne.Scene.V2
{
    public class RenderTargetSceneObject : SceneObject
    {
        public RenderTargetSceneObject(Game game) : base(game)
        {
        }
    }
}
