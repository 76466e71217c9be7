using System;
using Slots.Common;
using TelmeRia.Core.ReelNetAPI;
using FreeSpins = TelmeRia.Core.EventArgs.FreeSpins;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration
{
    /// <summary>
    /// The listener of a machine that keeps the popup event sender: raises EndFreeSpin with the current and
    /// previous spin when the sender tells that the free spins end (FreeSpins.End, which the popup releases).
    /// </summary>
    public class FreeSpinEndMessageListener : IFreeSpinEndPopupListener, IListener<FreeSpins.End>
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public FreeSpinEndMessageListener(IEventAggregator eventAggregator, IResponseProvider<SpinResponse> responseProvider)
        {
            _eventAggregator = eventAggregator;
            _responseProvider = responseProvider;
        }

        public event Action<SpinResponse, SpinResponse> EndFreeSpin;

        public void Subscribe()
        {
            _eventAggregator.AddListener(this);
        }

        public void UnSubscribe()
        {
            _eventAggregator.RemoveListener(this);
        }

        public void Handle(FreeSpins.End message)
        {
            EndFreeSpin?.Invoke(_responseProvider.Current, _responseProvider.Previous);
        }
    }
}
