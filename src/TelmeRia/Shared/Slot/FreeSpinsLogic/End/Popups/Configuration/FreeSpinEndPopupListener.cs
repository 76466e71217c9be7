using System;
using Slots.Common;
using TelmeRia.Core.ReelNetAPI;
using FreeSpins = TelmeRia.Core.EventArgs.FreeSpins;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration
{
    /// <summary>
    /// The default listener: raises EndFreeSpin with the current and previous spin when the machine
    /// announces the end of its free spins.
    /// </summary>
    public class FreeSpinEndPopupListener : IFreeSpinEndPopupListener, IListener<FreeSpins.End>
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public FreeSpinEndPopupListener(IEventAggregator eventAggregator, IResponseProvider<SpinResponse> responseProvider)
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
