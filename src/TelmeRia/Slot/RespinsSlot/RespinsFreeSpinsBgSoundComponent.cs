/*
 * Plays the free spins background sounds through re-spin rounds as well, by hooking the begin,
 * recovery and end states of the respins state machine when the game's machine is one. Entering a
 * round, whether begun or recovered, whose response has no free spins starts the sounds; reaching
 * its end with no free spins stops them. A round played inside free spins changes nothing here.
 * Each sound is played in the play or stop state given at construction.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.RespinsSlot
{
    /// <summary>
    /// The free spins background music of a slot with re-spins, played through re-spin rounds as
    /// well: a round begun or recovered outside free spins starts it, and its end stops it unless free
    /// spins run on. The sounds' play and stop states are the ones given at construction.
    /// </summary>
    public class RespinsFreeSpinsBgSoundComponent : AlternativeFreeSpinsBgSoundComponent
    {
        private readonly string _playState;
        private readonly string _stopState;
        private IRespinsStateMachine<SpinResponse> _respinsStateMachine;

        public RespinsFreeSpinsBgSoundComponent(string playState, string stopState, string[] freeSpinSoundNames)
            : base(freeSpinSoundNames)
        {
            _playState = playState;
            _stopState = stopState;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // The cast gives null when the machine is not a respins one; then no re-spin handler
            // is attached and only the base behaviour runs.
            _respinsStateMachine = GameStateMachine as IRespinsStateMachine<SpinResponse>;
            if (_respinsStateMachine != null)
            {
                _respinsStateMachine.BeginRespins.ParamedEntered += OnRespinsEntered;
                _respinsStateMachine.RespinsRecovery.ParamedEntered += OnRespinsEntered;
                _respinsStateMachine.EndOfRespins.ParamedEntered += OnEndOfRespinsEntered;
            }
        }

        public override void Unsubscribe()
        {
            if (_respinsStateMachine != null)
            {
                _respinsStateMachine.BeginRespins.ParamedEntered -= OnRespinsEntered;
                _respinsStateMachine.RespinsRecovery.ParamedEntered -= OnRespinsEntered;
                _respinsStateMachine.EndOfRespins.ParamedEntered -= OnEndOfRespinsEntered;
                // Cleared so that a second Unsubscribe skips the removals.
                _respinsStateMachine = null;
            }

            base.Unsubscribe();
        }

        private void OnRespinsEntered(SpinResponse current, SpinResponse previous)
        {
            // A count of 0 means the round is outside free spins; a recovered round with 3 free
            // spins left does not restart the sounds.
            if (current.FreeSpins.Count == 0)
            {
                OnStartFreeSpins(current);
            }
        }

        private void OnEndOfRespinsEntered(SpinResponse current, SpinResponse previous)
        {
            if (current.FreeSpins.Count == 0)
            {
                OnStopFreeSpins(current);
            }
        }

        public override void PlayFreeSpinsBgSound()
        {
            // Each sound index from 0 to Length - 1 is played in the play state; with no sounds
            // nothing plays.
            for (var i = 0; i < _freeSpinSounds.Length; i++)
            {
                PlaySound(_playState, i);
            }
        }

        protected override void StopFreeSpinsBgSound()
        {
            for (var i = 0; i < _freeSpinSounds.Length; i++)
            {
                PlaySound(_stopState, i);
            }
        }
    }
}
