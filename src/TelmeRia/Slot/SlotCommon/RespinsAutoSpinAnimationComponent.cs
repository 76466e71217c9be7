using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// The auto-spin logic of a slot with re-spins: besides spinning again at Idle while auto spins run,
    /// it lets a re-spin round run by itself, resuming the respins state machine where it waits, at the
    /// begin and at the end of the round.
    /// </summary>
    internal class RespinsAutoSpinAnimationComponent : AutoSpinAnimationComponent
    {
        private IRespinsStateMachine<SpinResponse> _respinsStateMachine;

        public RespinsAutoSpinAnimationComponent(FooterComponent footerComponent) : base(footerComponent)
        {
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _respinsStateMachine = _gameStateMachine as IRespinsStateMachine<SpinResponse>;
            if (_respinsStateMachine != null)
            {
                _respinsStateMachine.BeginRespins.Entered += OnRespinsStateEntered;
                _respinsStateMachine.EndOfRespins.Entered += OnRespinsStateEntered;
            }
        }

        public override void Unsubscribe()
        {
            if (_respinsStateMachine != null)
            {
                _respinsStateMachine.BeginRespins.Entered -= OnRespinsStateEntered;
                _respinsStateMachine.EndOfRespins.Entered -= OnRespinsStateEntered;
                _respinsStateMachine = null;
            }

            base.Unsubscribe();
        }

        private void OnRespinsStateEntered()
        {
            _respinsStateMachine.Resume();
        }
    }
}
