// Stand-in for the engine's Monosyne.Scene.V3.SoundNode: a sound of the scene, by name, played through its
// player; no sound is heard.
namespace Monosyne.Scene.V3
{
    public class SoundNode : SoundPlayerNode
    {
        public SoundNode(Game game) : base(game)
        {
        }

        public string SoundName { get; set; }
    }
}
