// Stand-in for the engine's Monosyne.Resource.Scene.V2.SceneResource: a loaded V2 scene file, from which scenes are
// built. There are no scene files here, so it holds no data; callers only pass it on.
namespace Monosyne.Resource.Scene.V2
{
    public class SceneResource
    {
    }
}
