using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.RespinsSlot
{
    /// <summary>
    /// The spin logic of a slot on the respins state machine: footer presses and auto spins spin as in any
    /// slot, and a re-spin round runs by itself, the machine being resumed where it waits, at the begin
    /// and at the end of the round.
    /// </summary>
    internal class RespinsAutoSpinLogicComponentListener : SpinGameLogicComponentListener
    {
        private IRespinsStateMachine<SpinResponse> _respinsStateMachine;

        public RespinsAutoSpinLogicComponentListener(FooterComponent footerComponent) : base(footerComponent)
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
