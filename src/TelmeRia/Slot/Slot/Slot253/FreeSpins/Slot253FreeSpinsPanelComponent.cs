/*
 * Keeps the free-spins counter panel in step with the game. On initialize it shows the count from
 * the start-game response, so a resumed session shows its remaining spins. It sets the full count
 * when the scatter-to-free-spin transition fires and corrects it as the Stop state is left. When
 * End arrives it hides the panel and publishes the free-spins total as a balance update. Every
 * handler uses _panel, which only exists after Initialize has run.
 */
using Slots.Common;
using Monosyne.Fsm;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.Components;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot253.Respin;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using Monosyne.Events;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;

namespace TelmeRia.Slot.Slot.Slot253.FreeSpins
{
    internal class Slot253FreeSpinsPanelComponent : ListenerSlotComponent, IListener<End>
    {
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly IEventPublisher _publisher;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IStartGameResponseProvider _sgrProvider;
        private int FreeSpinsCount => _responseProvider.Current.FreeSpins.Count;
        /// <summary>
        /// Typed as the respin panel base but holds a free-spins panel controller, which differs
        /// only in its node names.
        /// </summary>
        private Slot253RespinPanelController _panel;

        public Slot253FreeSpinsPanelComponent(
            ISlotSceneProvider slotSceneProvider,
            IGameStateMachine<SpinResponse> stm,
            IEventPublisher publisher,
            IResponseProvider<SpinResponse> responseProvider,
            IStartGameResponseProvider sgrProvider)
        {
            _stm = stm;
            _publisher = publisher;
            _sgrProvider = sgrProvider;
            _responseProvider = responseProvider;
            _slotSceneProvider = slotSceneProvider;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stm.GetStop().ParamedExited += OnStop;
            _stm.GetScatterToFreeSpin().Triggered += OnTriggered;
        }

        public override void Unsubscribe()
        {
            _stm.GetScatterToFreeSpin().Triggered -= OnTriggered;
            _stm.GetStop().ParamedExited -= OnStop;
            base.Unsubscribe();
        }

        public override void Initialize()
        {
            base.Initialize();
            _panel = new Slot253FreeSpinsPanelController(_slotSceneProvider);
            var count = _sgrProvider.Response.SpinResponse.FreeSpins.Count;
            // With zero free spins the counter is left as the scene sets it.
            if (count > 0)
            {
                _panel.UpdateCounter(count);
            }
        }

        private void OnStop(SpinResponse current, SpinResponse previous)
        {
            var count = current.FreeSpins.Count;
            // Only spins that follow a spin with free spins remaining change the counter.
            if (previous.FreeSpins.Count > 0)
            {
                // A retrigger that raises the count is shown as one spin used for now. For
                // example, previous 5 and current 8 shows 4. The raised total is set when the
                // scatter trigger fires.
                if (count > previous.FreeSpins.Count)
                {
                    count = previous.FreeSpins.Count - 1;
                }

                // With previous 5 and current 4, the panel updates to 4. Equal counts, for example
                // 5 and 5, leave the panel untouched.
                if (count != previous.FreeSpins.Count)
                {
                    _panel.UpdateCounter(count);
                }
            }
        }

        private void OnTriggered(Event message)
        {
            // Shows the full count from the current response, including any added spins.
            _panel.UpdateCounter(FreeSpinsCount);
        }

        public void Handle(End message)
        {
            _panel.Hide();
            // FreeSpinsAmount is truncated to long before the balance update is sent.
            _publisher.SendMessage<SlotEvents.UpdateUserBalance>(new SlotEvents.UpdateUserBalance((long)_responseProvider.Current.FreeSpinsAmount, 0));
        }
    }
}
