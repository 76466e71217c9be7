// Stand-in for the engine's Monosyne.Scene.V2.SoundPlayerSceneObject: a scene object that plays a sound through
// its player; no sound is heard.
using Monosyne.AudioPlayers;

namespace Monosyne.Scene.V2
{
    public class SoundPlayerSceneObject : SceneObject
    {
        public SoundPlayerSceneObject(Game game) : base(game)
        {
        }

        public AbstractPlayer Player { get; } = new SilentPlayer();

        public bool Loop
        {
            get { return Player.Looping; }
            set { Player.Looping = value; }
        }

        public bool Play() => Player.Play();

        public void Stop() => Player.Stop();
    }
}
