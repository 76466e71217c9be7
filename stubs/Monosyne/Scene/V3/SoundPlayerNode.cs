// Stand-in for the engine's Monosyne.Scene.V3.SoundPlayerNode: a node that plays a sound; it plays nothing.
namespace Monosyne.Scene.V3
{
    public class SoundPlayerNode : AbstractNode
    {
        public SoundPlayerNode(Game game) : base(game)
        {
        }

        public void Play()
        {
        }

        public void PlaySound()
        {
        }

        public void Stop()
        {
        }
    }
}
