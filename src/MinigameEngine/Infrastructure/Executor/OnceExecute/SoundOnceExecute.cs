/*
 * Plays one sound resource through a player configured at construction, and owns both. When
 * playback finishes it reports Done, if initial, and then disposes itself, releasing the player
 * and the sound. With sound turned off globally it skips playback and completes at once.
 */
using Monosyne.AudioPlayers;
using Monosyne.Audio;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    internal class SoundOnceExecute : BaseOnceExecute
    {
        private SoundPlayer _player;
        private SoundResource _sound;

        public SoundOnceExecute(SoundPlayer player, SoundResource sound, bool loop, bool isInitial) : base(isInitial)
        {
            _sound = sound;
            _player = player;
            // Looping and the resource are set before any Play call.
            _player.Looping = loop;
            _player.SoundResource = sound;
        }

        public override void Dispose()
        {
            if (_player != null)
            {
                _player.PlayingFinished -= OnPlayingFinished;
                _player.Stop();
                _player.Dispose();
                _player = null;
            }
            if (_sound != null)
            {
                _sound.Dispose();
                _sound = null;
            }
            base.Dispose();
        }

        protected override void InternalStart()
        {
            // Nothing plays here, so the player and sound stay alive until Dispose is called.
            if (!MiniGameExecute.IsSoundEnabled)
            {
                if (IsInitial)
                {
                    RaiseDoneEvent();
                }
                return;
            }
            // Subscribed only on start; Dispose removes the handler again.
            _player.PlayingFinished += OnPlayingFinished;
            _player.Play();
        }

        private void OnPlayingFinished()
        {
            if (IsInitial)
            {
                RaiseDoneEvent();
            }
            // Self-disposal after Done. Dispose nulls both fields, so a second call does nothing
            // more in this class.
            Dispose();
        }
    }
}
