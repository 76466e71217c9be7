using System;
using Slots.Common;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using FreeSpins = TelmeRia.Core.EventArgs.FreeSpins;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration
{
    /// <summary>
    /// The default listener, of a machine whose builder takes the popup event sender out: it holds the machine's
    /// Scatter state. Where the scatter adds free spins (the total grows) it raises FreeSpinStart with the current
    /// and previous spin and tells that free spins start (FreeSpins.Start), and the machine goes on once the popup
    /// released that; on a scatter that adds none the machine goes on at once.
    /// </summary>
    public class FreeSpinStartPopupListener : IFreeSpinStartPopupListener
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IGameStateMachine<SpinResponse> _gameStateMachine;

        public FreeSpinStartPopupListener(IEventAggregator eventAggregator, IGameStateMachine<SpinResponse> gameStateMachine)
        {
            _eventAggregator = eventAggregator;
            _gameStateMachine = gameStateMachine;
        }

        public event Action<SpinResponse, SpinResponse> FreeSpinStart;

        public void Subscribe()
        {
            _gameStateMachine.Scatter.ParamedEntered += OnScatterEntered;
        }

        public void UnSubscribe()
        {
            _gameStateMachine.Scatter.ParamedEntered -= OnScatterEntered;
        }

        private async void OnScatterEntered(SpinResponse current, SpinResponse previous)
        {
            var previousTotal = previous?.TotalFreeSpins ?? 0;
            if (current.TotalFreeSpins > previousTotal)
            {
                var awaiter = new Awaiter();
                awaiter.AddRef();
                FreeSpinStart?.Invoke(current, previous);
                _eventAggregator.SendMessage(new FreeSpins.Start(awaiter, previous?.CurrentFreeSpins ?? 0, current.TotalFreeSpins,
                    current.TotalFreeSpins - previousTotal, current.freeSpinModeId));
                await awaiter.Task;
            }
            _gameStateMachine.Resume();
        }
    }
}
