/*
 * Alignment choices for a round scene; the reader passes sceneAlign through as a plain string.
 */
namespace MinigameEngine.Infrastructure.Enums
{
    public enum SceneAlign
    {
        None,
        Width,
        Height,
        Both,
    }
}
