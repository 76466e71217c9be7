/*
 * Chooses which reel tapes the icon enumerator uses during free spins. On every parameterised
 * entry into the FreeSpin state, the helper picks tapes from the current response's free-spin mode
 * id, the current free-spin count and the inherited free-spin reels. The result is set on the
 * inherited icon enumerator. The base handling at the start of general free spins is replaced with
 * a no-op, so tape selection happens only on each entry.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot141.Reels;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot148
{
    class Slot148GameConfigIconEnumeratorComponent : GameConfigIconEnumeratorComponent
    {
        private readonly IReelsSubstituteHelper _helper;

        public Slot148GameConfigIconEnumeratorComponent(IReelsSubstituteHelper helper) : base(null)
        {
            _helper = helper;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.FreeSpin.ParamedEntering += OnFreeSpinOnParamedEntering;
        }

        public override void Unsubscribe()
        {
            // Unsubscribe may run before a state machine is set. The handler is removed only when
            // one exists, and base cleanup runs either way.
            if (GameStateMachine != null)
            {
                GameStateMachine.FreeSpin.ParamedEntering -= OnFreeSpinOnParamedEntering;
            }

            base.Unsubscribe();
        }

        private void OnFreeSpinOnParamedEntering(SpinResponse current, SpinResponse previous)
        {
            var freeSpinsReel = _helper.GetFreeSpinsReels(current.freeSpinModeId, current.CurrentFreeSpins, _freeSpinReels);
            _iconEnumerator.SetSpinedReels(freeSpinsReel);
        }

        protected override void OnStartGeneralFreeSpins(SpinResponse spinResponse)
        {
            // This suppresses the base behaviour. Tapes are chosen in OnFreeSpinOnParamedEntering
            // instead.
            return;
        }
    }
}
