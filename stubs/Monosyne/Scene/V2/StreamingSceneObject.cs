// Stand-in for the engine's Monosyne.Scene.V2.StreamingSceneObject: a sound streamed from a file, by name; no sound is heard.
namespace Monosyne.Scene.V2
{
    public class StreamingSceneObject : SoundPlayerSceneObject
    {
        public StreamingSceneObject(Game game) : base(game)
        {
        }

        public string SoundName { get; set; }
    }
}
