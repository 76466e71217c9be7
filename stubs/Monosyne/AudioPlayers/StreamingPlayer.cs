// Stand-in for the engine's Monosyne.AudioPlayers.StreamingPlayer: a sound streamed while it plays. It makes no
// sound: played or resumed, it finishes at once unless it loops; a paused player keeps its place until resumed.
namespace Monosyne.AudioPlayers
{
    public class StreamingPlayer : AbstractPlayer, System.IDisposable
    {
        public void Pause()
        {
            if (State == PlayerState.PLAYING) State = PlayerState.PAUSED;
        }

        public void Resume()
        {
            if (State == PlayerState.PAUSED) Play();
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
