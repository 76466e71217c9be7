// Stand-in for the engine's Monosyne.Scene.V3.SoundPlayerNode: a node that plays a sound through its player; no
// sound is heard.
using Monosyne.AudioPlayers;

namespace Monosyne.Scene.V3
{
    public class SoundPlayerNode : AbstractNode
    {
        public SoundPlayerNode(Game game) : base(game)
        {
        }

        public AbstractPlayer Player { get; } = new SilentPlayer();

        public bool Play() => Player.Play();

        public void PlaySound() => Player.Play();

        public void Stop() => Player.Stop();
    }
}
