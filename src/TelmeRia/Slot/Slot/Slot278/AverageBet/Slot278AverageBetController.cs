/*
 * Switches the footer's displayed total bet between an average-bet figure and the bet of the
 * latest spin response. SetAverageBet only changes the footer, while SetLastBet updates the
 * feature manager and then broadcasts a BetChanged event built from the manager's values.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Footer;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot278.AverageBet
{
    public class Slot278AverageBetController: IAverageBetController
    {
        private readonly GameFeatureManager _betManager;
        private readonly ISpinStopFooter _footer;
        private readonly IAverageBetDataProvider _dataProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot278AverageBetController(
            GameFeatureManager betManager,
            ISpinStopFooter footer, 
            IAverageBetDataProvider dataProvider, 
            IEventAggregator eventAggregator,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _betManager = betManager;
            _footer = footer;
            _dataProvider = dataProvider;
            _eventAggregator = eventAggregator;
            _responseProvider = responseProvider;
        }

        public void SetAverageBet()
        {
            // The cast to long truncates any fractional part of the average before the footer
            // shows it.
            _footer.SetTotalBet((long)_dataProvider.GetAverageBet());
        }

        public void SetLastBet()
        {
            // The feature id must be set from the current response's bet before the event is
            // built, because the event reads FeatureValue and TotalFeatureValue from the manager;
            // in the other order listeners would get the previous values.
            _betManager.SetFeatureId(_responseProvider.Current.Bet.Id);
            SendBetChangedEvent();
        }

        private void SendBetChangedEvent()
        {
            _eventAggregator.SendMessage(new BetChanged(_betManager.FeatureValue,_betManager.TotalFeatureValue, false));
        }
    }
}
