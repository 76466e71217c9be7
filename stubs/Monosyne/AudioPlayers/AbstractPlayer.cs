// Stand-in for the engine's Monosyne.AudioPlayers.AbstractPlayer: a sound's player. There is no sound here, so a
// sound lasts no time: played, it finishes at once, unless it loops, when it plays until stopped.
using System;

namespace Monosyne.AudioPlayers
{
    public abstract class AbstractPlayer
    {
        public event Action PlayingFinished;

        public PlayerState State { get; protected set; }

        public bool Looping { get; set; }

        public bool Play()
        {
            State = PlayerState.PLAYING;
            if (!Looping) Finish();
            return true;
        }

        public void Stop()
        {
            if (State != PlayerState.STOPPED) Finish();
        }

        private void Finish()
        {
            State = PlayerState.STOPPED;
            PlayingFinished?.Invoke();
        }
    }
}
