/*
 * Ends free spins as one async step. It reads the free-spins total, turns off the footer's
 * free-spin mode, waits for the end popup, switches the scene back to regular and resumes the
 * state machine. It then sends a balance update with the total and the Ended message, and sets the
 * footer's total bet from the bet manager. Cancellation is checked once before any change and once
 * before the last footer update.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot270.Popups;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot270.Transitions
{
    internal class Slot270EndFreeSpinsActionProvider
    {
        private readonly ISlotSwitcherController _slotSwitcher;
        private readonly Slot270EndFreeSpinsPopupController _endFreeSpinsPopupController;
        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly ISpinStopFooter _footer;
        private readonly IEventAggregator _eventAggregator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IBetManagerProvider _betManager;

        public Slot270EndFreeSpinsActionProvider(ISlotSwitcherController slotSwitcher,
            Slot270EndFreeSpinsPopupController endFreeSpinsPopupController,
            IGameStateMachine<SpinResponse> stm, ISpinStopFooter footer, IEventAggregator eventAggregator, 
            IResponseProvider<SpinResponse> responseProvider, IBetManagerProvider betManager)
        {
            _slotSwitcher = slotSwitcher;
            _endFreeSpinsPopupController = endFreeSpinsPopupController;
            _stm = stm;
            _footer = footer;
            _eventAggregator = eventAggregator;
            _responseProvider = responseProvider;
            _betManager = betManager;
        }

        public async Task EndFreeSpinsAsync(CancellationToken token)
        {
            // Stops before any UI change if the stage has already been cancelled.
            token.ThrowIfCancellationRequested();

            // Read first, so the amount sent later comes from the response that was current when
            // ending started.
            var winAmount = (long)_responseProvider.Current.FreeSpinsAmount;
            
            _footer.SetFreeSpinMode(false);
            // The popup does not receive the token, so a cancellation while it is shown is only
            // noticed at the second check.
            await _endFreeSpinsPopupController.ShowEndFreeSpinsPopup();
            _slotSwitcher.SwitchToRegular();
            _stm.Resume();
            
            _eventAggregator.SendMessage(new UpdateUserBalance(winAmount, 0));
            _eventAggregator.SendMessage<Ended>();
            
            // If cancelled here, the balance and Ended messages have already been sent, but the
            // footer's total bet is not updated.
            token.ThrowIfCancellationRequested();
            _footer.SetTotalBet(_betManager.BetManager.TotalFeatureValue);
        }
    }
}
