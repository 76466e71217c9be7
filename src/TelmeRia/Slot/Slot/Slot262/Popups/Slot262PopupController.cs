/*
 * Shows the jackpot popup by building it through the UI control factory, filling it with Init and
 * handing it to the slot popup controller inherited from the base class.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot242.Popups;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot262.Popups
{
    internal class Slot262PopupController : Slot242PopupController, ISlot262PopupController
    {
        public Slot262PopupController(IEventAggregator eventAggregator, SlotUiControlFactory uiControlFactory)
            : base(eventAggregator, uiControlFactory)
        {
        }

        /// <summary>
        /// An OperationCanceledException from creating or showing the popup is swallowed, so the
        /// task completes normally; any other exception reaches the caller.
        /// </summary>
        public async Task ShowJackpotPopupAsync(long winAmount, string jpState, int multiplier, CancellationToken token)
        {
            try
            {
                Slot262JackpotWinPopupUi jackpotWinPopup = await _uiControlFactory.CreateAndInitializeAsync<Slot262JackpotWinPopupUi>(token);
                jackpotWinPopup.Init(winAmount, jpState, multiplier);
                await _slotPopupController.ShowAsyncV3(jackpotWinPopup);
            }
            catch (OperationCanceledException)
            {
                //Do nothing if task was canceled
            }
        }
    }
}
