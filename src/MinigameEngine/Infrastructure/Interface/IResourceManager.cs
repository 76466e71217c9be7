/*
 * Declares how scenes are handled: scene resources and scenes are loaded from files, scenes are
 * built from resources, and scenes are cleared by file or by component.
 */
using Monosyne.Components;
using Monosyne.Resource.Scene.V2;


namespace MinigameEngine.Infrastructure.Interface
{
    public interface IResourceManager
    {
        GameComponent BuildScene(SceneResource source);
        SceneResource LoadResource(string sceneFile);
        GameComponent LoadScene(string sceneFile, string key = "root");
        void Clear(string sceneFile);
        void Clear(GameComponent sceneFile);
    }
}
