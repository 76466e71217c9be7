// Stand-in for the engine's Monosyne.Scene.V2.TextureRendererSceneObject: a texture; nothing is drawn.
namespace Monosyne.Scene.V2
{
    public class TextureRendererSceneObject : SceneObject
    {
        public TextureRendererSceneObject(Game game) : base(game)
        {
        }

        public Renderers.TextureRenderer TextureRenderer { get; } = new Renderers.TextureRenderer();
    }
}
