// Stand-in for the engine's Monosyne.Scene.V2.SpriteRendererSceneObject: a sprite (frames of a sheet); nothing is drawn.
namespace Monosyne.Scene.V2
{
    public class SpriteRendererSceneObject : SceneObject
    {
        public SpriteRendererSceneObject(Game game) : base(game)
        {
        }

        public Renderers.AbstractSpriteRenderer SpriteRenderer { get; } = new Renderers.SpriteRenderer();
    }
}
