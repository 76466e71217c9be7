/*
 * When the state machine enters re-spins recovery, publishes a Start message carrying the win
 * amount already collected. The amount is computed from the restored response. Subscribe and
 * Unsubscribe attach and detach the handler in mirror order around the base calls.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.Slot.Slot287.Config;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot287.ReSpins {
    internal class Slot287RespinsRestoreComponent : SlotComponent {
        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly Slot287IconsDataProvider        _iconsProvider;
        private readonly Slot287BetProvider              _betProvider;
        private readonly IEventPublisher                 _publisher;

        public Slot287RespinsRestoreComponent(IGameStateMachine<SpinResponse> stm, IEventPublisher publisher,
                                              Slot287IconsDataProvider iconsProvider,
                                              Slot287BetProvider betProvider) {
            _stm           = stm;
            _publisher     = publisher;
            _iconsProvider = iconsProvider;
            _betProvider   = betProvider;
        }

        public override void Subscribe() {
            base.Subscribe();
            _stm.GetReSpinsRecovery().ParamedEntered += OnReSpinsRecovery;
        }

        public override void Unsubscribe() {
            _stm.GetReSpinsRecovery().ParamedEntered -= OnReSpinsRecovery;
            base.Unsubscribe();
        }

        private void OnReSpinsRecovery(SpinResponse current, SpinResponse previous) {
            var iconWin     = _iconsProvider.GetRedPigWin(current, _betProvider.GetBet());
            // Adds the free spins amount, cast to long, to the icon win; for example, 500 plus an
            // icon win of 1200 sends 1700.
            var amount      = (long)current.FreeSpinsAmount + iconWin;
            _publisher.SendMessage<Start>(new Start {
                WinAmount = amount
            });
        }
    }
}
