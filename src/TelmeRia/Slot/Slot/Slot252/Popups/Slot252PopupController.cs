/*
 * Adds to the Slot242 popup controller a generic way to show a jackpot popup. It creates and
 * initializes a popup of type T, passes in the win amount and background state, then awaits
 * showing it. Cancellation in any of these steps is swallowed, so callers see normal completion.
 */
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot242.Popups;
using Monosyne;
using Monosyne.Ext;
using Slots.Common;
using System;
using System.Threading.Tasks;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot252.Popups
{
    internal class Slot252PopupController : Slot242PopupController, ISlot252PopupController
    {
        public Slot252PopupController(IEventAggregator eventAggregator, SlotUiControlFactory uiControlFactory) :
            base(eventAggregator, uiControlFactory)
        {
        }

        public async Task ShowJackpotPopupAsync<T>(long winAmount, string state)
            where T : Slot252JackpotWinPopup
        {
            try
            {
                var popup = await _uiControlFactory.CreateAndInitializeAsync<T>();
                popup.Init(winAmount, state);
                await _slotPopupController.ShowAsyncV3(popup);
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
