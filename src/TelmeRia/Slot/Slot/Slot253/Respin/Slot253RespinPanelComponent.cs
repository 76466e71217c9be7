/*
 * Keeps the respin counter in step with the game state machine. Initialize shows the start
 * response's respin count when it is positive. On entering the request state, the counter shows
 * one fewer than the previous count, or the new count if that is lower. On leaving the stop state,
 * a count that did not drop is shown as is. Handlers are attached in Subscribe and detached in
 * reverse order in Unsubscribe.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;
using System;

namespace TelmeRia.Slot.Slot.Slot253.Respin
{
    internal class Slot253RespinPanelComponent : SlotComponent
    {
        private readonly IRespinPanelController _controller;
        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly IStartGameResponseProvider _sgrProvider;

        public Slot253RespinPanelComponent(IGameStateMachine<SpinResponse> stm,
            IRespinPanelController controller, IStartGameResponseProvider sgrProvider)
        {
            _stm = stm;
            _controller = controller;
            _sgrProvider = sgrProvider;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stm.GetStop().ParamedExited += OnStop;
            _stm.GetMakeRequest().ParamedEntered += OnMakeRequest;
        }

        public override void Unsubscribe()
        {
            _stm.GetMakeRequest().ParamedEntered -= OnMakeRequest;
            _stm.GetStop().ParamedExited -= OnStop;
            base.Unsubscribe();
        }

        public override void Initialize()
        {
            base.Initialize();
            var spins = _sgrProvider.Response.SpinResponse.ReSpinCount;
            // A zero count leaves the counter as it is.
            if (spins > 0)
            {
                _controller.UpdateCounter(spins);
            }
        }

        private void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            // Only acts when the previous response still had respins.
            if (previous.ReSpinCount > 0)
            {
                if (current.ReSpinCount >= previous.ReSpinCount)
                {
                    // Count did not drop, so the decrement is shown ahead of time; for example,
                    // previous 3, current 3 shows 2.
                    _controller.UpdateCounter(previous.ReSpinCount - 1);
                }
                else
                {
                    // Count dropped, so the new value is shown directly; for example, previous 3,
                    // current 2 shows 2.
                    _controller.UpdateCounter(current.ReSpinCount);
                }
            }
        }

        private void OnStop(SpinResponse current, SpinResponse previous)
        {
            // Replaces the early decrement with the real count; for example, 3 to 3 shows 3 and 3
            // to 5 shows 5.
            if (previous.ReSpinCount > 0 && current.ReSpinCount >= previous.ReSpinCount)
            {
                _controller.UpdateCounter(current.ReSpinCount);
            }
        }
    }
}
