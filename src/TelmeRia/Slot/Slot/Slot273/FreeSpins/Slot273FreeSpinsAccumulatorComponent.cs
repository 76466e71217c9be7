/*
 * Refreshes the free-spin counter texts. Between Initialize and Deinitialize it listens on the
 * event aggregator for UpdateCount messages. Each message reads the current spin response and
 * passes the total and the current spin number, as strings, to the accumulator controller.
 */
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot273.FreeSpins
{
    public class Slot273FreeSpinsAccumulatorComponent : EnvironmentComponents.EnvironmentComponent, IListener<UpdateCount>
    {
        private readonly IEventAggregator _eventAggregator;
        
        private readonly Slot273FreeSpinsAccumulatorController _animationController;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot273FreeSpinsAccumulatorComponent(
            IEventAggregator eventAggregator, 
            IResponseProvider<SpinResponse> responseProvider,
            Slot273FreeSpinsAccumulatorController animationController)
        {
            _animationController = animationController;
            _eventAggregator = eventAggregator;
            _responseProvider = responseProvider;
        }

        public override void Initialize()
        {
            base.Initialize();
            _eventAggregator.AddListener(this);
        }

        public override void Deinitialize()
        {
            _eventAggregator.RemoveListener(this);
            base.Deinitialize();
        }

        private void UpdateFreeSpinsWinAmount()
        {
            var totalFreeSpins = _responseProvider.Current.TotalFreeSpins;
            // For example, with TotalFreeSpins 10 and CurrentFreeSpins 10 this gives 1; with
            // CurrentFreeSpins 3 it gives 8.
            var currentFreeSpins = totalFreeSpins - _responseProvider.Current.CurrentFreeSpins + 1;

            _animationController.UpdateFreeSpinsWinAmount(totalFreeSpins.ToString(), currentFreeSpins.ToString());
        }

        public void Handle(UpdateCount message)
        {
            UpdateFreeSpinsWinAmount();
        }
    }
}
