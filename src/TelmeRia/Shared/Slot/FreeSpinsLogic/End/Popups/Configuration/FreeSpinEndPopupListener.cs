using System;
using Slots.Common;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using FreeSpins = TelmeRia.Core.EventArgs.FreeSpins;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration
{
    /// <summary>
    /// The default listener, of a machine whose builder takes the popup event sender out: it holds the machine's
    /// EndOfFreeSpins state, raises EndFreeSpin with the current and previous spin and tells that the free spins
    /// end (FreeSpins.End); the machine goes on once the popup released that.
    /// </summary>
    public class FreeSpinEndPopupListener : IFreeSpinEndPopupListener
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IGameStateMachine<SpinResponse> _gameStateMachine;

        public FreeSpinEndPopupListener(IEventAggregator eventAggregator, IGameStateMachine<SpinResponse> gameStateMachine)
        {
            _eventAggregator = eventAggregator;
            _gameStateMachine = gameStateMachine;
        }

        public event Action<SpinResponse, SpinResponse> EndFreeSpin;

        public void Subscribe()
        {
            _gameStateMachine.EndOfFreeSpins.ParamedEntered += OnEndOfFreeSpinsEntered;
        }

        public void UnSubscribe()
        {
            _gameStateMachine.EndOfFreeSpins.ParamedEntered -= OnEndOfFreeSpinsEntered;
        }

        private async void OnEndOfFreeSpinsEntered(SpinResponse current, SpinResponse previous)
        {
            var awaiter = new Awaiter();
            awaiter.AddRef();
            EndFreeSpin?.Invoke(current, previous);
            _eventAggregator.SendMessage(new FreeSpins.End(awaiter, current.FreeSpinsAmount, current.TotalFreeSpins, current.freeSpinModeId));
            await awaiter.Task;
            _gameStateMachine.Resume();
        }
    }
}
