// Stand-in for the engine's Monosyne.Scene.V2.ReferenceModelSceneObject: a scene object that wraps others to give
// them a shared model (place, colour); it keeps its children like any scene object.
namespace Monosyne.Scene.V2
{
    public class ReferenceModelSceneObject : SceneObject
    {
        public ReferenceModelSceneObject(Game game) : base(game)
        {
        }
    }
}
