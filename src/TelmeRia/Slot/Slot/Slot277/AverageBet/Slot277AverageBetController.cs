/*
 * Moves the bet manager between the denomination bet and the last spin's bet, and writes an
 * average bet to the footer. Both bet-setting methods change the manager's feature id and then
 * broadcast BetChanged built from the manager's updated values. SetAverageBet only sets the
 * footer's total bet and sends no event, so BetChanged listeners do not see that change.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot268.Jackpot.Denomination;
using Slots.Common;
using BetEvents = TelmeRia.Slot.Events.BetEvents;

namespace TelmeRia.Slot.Slot.Slot277.AverageBet
{
    public class Slot277AverageBetController : IAverageBetController
    {
        private readonly IBetManagerProvider _betManagerProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IDenominationDataProvider _denominationDataProvider;
        private readonly IAverageBetDataProvider _averageBetDataProvider;
        private readonly ISpinStopFooter _footer;

        public Slot277AverageBetController(IBetManagerProvider betManagerProvider, IEventAggregator eventAggregator, IResponseProvider<SpinResponse> responseProvider, IDenominationDataProvider denominationDataProvider, IAverageBetDataProvider averageBetDataProvider, ISpinStopFooter footer)
        {
            _betManagerProvider = betManagerProvider;
            _eventAggregator = eventAggregator;
            _responseProvider = responseProvider;
            _denominationDataProvider = denominationDataProvider;
            _averageBetDataProvider = averageBetDataProvider;
            _footer = footer;
        }

        public void SetEligibleBet()
        {
            // The feature id is taken from the denomination provider's bet id, and the event below
            // is sent after it is set.
            _betManagerProvider.BetManager.SetFeatureId(_denominationDataProvider.GetDenominationBetId());
            SendBetChangedEvent();
        }

        public void SetAverageBet()
        {
            // The double average is cast to long, which drops the fraction: 12.9 becomes 12.
            _footer.SetTotalBet((long)_averageBetDataProvider.GetAverageBet());
        }

        public void SetLastBet()
        {
            // This reads Current.Bet.Id, so a current spin response must exist when it is called.
            _betManagerProvider.BetManager.SetFeatureId(_responseProvider.Current.Bet.Id);
            SendBetChangedEvent();
        }
        private void SendBetChangedEvent()
        {
            // FeatureValue and TotalFeatureValue are read after SetFeatureId, so the event carries
            // the bet that was just set.
            _eventAggregator.SendMessage<BetEvents.BetChanged>(new BetEvents.BetChanged(_betManagerProvider.BetManager.FeatureValue,
                    _betManagerProvider.BetManager.TotalFeatureValue, false));
        }
    }
}
