// Stand-in for the engine's Monosyne.Audio.SoundPlayer: plays a loaded sound resource. It makes no sound: a played
// sound finishes at once unless it loops; disposing the player stops it.
using Monosyne.AudioPlayers;

namespace Monosyne.Audio
{
    public class SoundPlayer : AbstractPlayer, System.IDisposable
    {
        public SoundResource SoundResource { get; set; }

        public void Dispose()
        {
            Stop();
            SoundResource = null;
        }
    }
}
