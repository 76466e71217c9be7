/*
 * Asks the sticky icon renderer controller to create its sticky renderers every time the game
 * state machine enters its init-game state, for as long as the component stays subscribed.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot280.ReSpins.StickyIcons.Sticky {
    internal class Slot280StickyIconRendererComponent : SlotComponent {
        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly Slot280StickyIconRendererController _stickyIconRendererController;

        public Slot280StickyIconRendererComponent(
            IGameStateMachine<SpinResponse> stm,
            Slot280StickyIconRendererController stickyIconRendererController) {
            _stm = stm;
            _stickyIconRendererController = stickyIconRendererController;
        }

        public override void Subscribe() {
            base.Subscribe();

            _stm.GetInitGame().Entered += CreateStickyRenderers;
        }

        public override void Unsubscribe() {
            // Detaches before base.Unsubscribe, mirroring Subscribe in reverse order.
            _stm.GetInitGame().Entered -= CreateStickyRenderers;
            base.Unsubscribe();
        }

        private void CreateStickyRenderers() {
            _stickyIconRendererController.CreateStickyRenderers();
        }
    }
}
