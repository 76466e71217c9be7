using System;
using Slots.Common;
using TelmeRia.Core.ReelNetAPI;
using FreeSpins = TelmeRia.Core.EventArgs.FreeSpins;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration
{
    /// <summary>
    /// The listener of a machine that keeps the popup event sender: raises FreeSpinStart with the current and
    /// previous spin when the sender tells that free spins start (FreeSpins.Start, which the popup releases).
    /// </summary>
    public class FreeSpinStartMessageListener : IFreeSpinStartPopupListener, IListener<FreeSpins.Start>
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public FreeSpinStartMessageListener(IEventAggregator eventAggregator, IResponseProvider<SpinResponse> responseProvider)
        {
            _eventAggregator = eventAggregator;
            _responseProvider = responseProvider;
        }

        public event Action<SpinResponse, SpinResponse> FreeSpinStart;

        public void Subscribe()
        {
            _eventAggregator.AddListener(this);
        }

        public void UnSubscribe()
        {
            _eventAggregator.RemoveListener(this);
        }

        public void Handle(FreeSpins.Start message)
        {
            FreeSpinStart?.Invoke(_responseProvider.Current, _responseProvider.Previous);
        }
    }
}
