// Stand-in for the engine's Monosyne.Scene.V2.SoundModelSceneObject: the sounds of a scene, kept as its children.
namespace Monosyne.Scene.V2
{
    public class SoundModelSceneObject : SceneObject
    {
        public SoundModelSceneObject(Game game) : base(game)
        {
        }
    }
}
