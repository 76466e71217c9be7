// Stand-in for the engine's Monosyne.Scene.V2.SoundSceneObject: a sound player of a named sound; no sound is heard.
namespace Monosyne.Scene.V2
{
    public class SoundSceneObject : SoundPlayerSceneObject
    {
        public SoundSceneObject(Game game) : base(game)
        {
        }

        public string SoundName { get; set; }
    }
}
