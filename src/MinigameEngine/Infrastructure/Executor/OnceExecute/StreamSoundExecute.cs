/*
 * Plays a streaming player and reports Done, when the instance is initial, whenever the player
 * reports playback finished. Unlike the one-shot sound executor, it does not dispose itself on
 * finish, and it supports pause and resume through Pause. The finished handler is attached at
 * construction and removed on Dispose, which also stops and releases the player.
 */
using Monosyne.AudioPlayers;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    internal class StreamSoundExecute : BaseOnceExecute
    {
        private StreamingPlayer _sound;
        private bool _soundPaused;

        public StreamSoundExecute(StreamingPlayer sound, bool loop, bool isInitial) : base(isInitial)
        {
            _sound = sound;
            _sound.Looping = loop;
            _sound.PlayingFinished += OnPlayingFinished;
        }

        public override void Dispose()
        {
            if (_sound != null)
            {
                _sound.PlayingFinished -= OnPlayingFinished;
                _sound.Stop();
                _sound.Dispose();
                _sound = null;
            }
            base.Dispose();
        }

        protected override void InternalStart()
        {
            // Sound off or already disposed: nothing plays, and an initial executor completes
            // immediately.
            if (!MiniGameExecute.IsSoundEnabled || _sound == null)
            {
                if (IsInitial)
                {
                    RaiseDoneEvent();
                }
                return;
            }
            _sound.Play();
        }

        private void OnPlayingFinished()
        {
            if (IsInitial)
            {
                RaiseDoneEvent();
            }
        }

        /// <summary>
        /// Pause(false) pauses playback. Pause(true) resumes after an earlier pause and otherwise
        /// starts playback. _soundPaused records the last request so the next true call can pick
        /// Resume or Play.
        /// </summary>
        public void Pause(bool play)
        {
            if (_sound == null)
                return;
            if (play)
            {
                if (_soundPaused)
                {
                    _sound.Resume();
                }
                else
                {
                    // Reached when nothing was paused, including a repeated Pause(true), which
                    // calls Play again.
                    _sound.Play();
                }
            }
            else
            {
                _sound.Pause();
            }
            _soundPaused = !play;
        }
    }
}
