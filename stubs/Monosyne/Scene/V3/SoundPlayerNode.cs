// Stand-in for the engine's Monosyne.Scene.V3.SoundPlayerNode: a node that plays a sound through its player; no
// sound is heard.
using Monosyne.Actions;
using Monosyne.Actions.Interval;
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

        /// <summary>An action that plays the sound; the sounds here last no time, so it ends as it starts.</summary>
        public AbstractIntervalAction GetPlaySoundAnimation() => new FuncIntervalAction(() => Play());
    }
}
