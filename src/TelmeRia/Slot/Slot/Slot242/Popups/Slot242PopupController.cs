/*
 * Shows an InnerJackpotPopupV3 with a given win amount. The popup is created and initialized from
 * a path through the UI factory, then displayed by a SlotPopupController built over the event
 * aggregator.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot242.Popups
{
    internal class Slot242PopupController : ISlot242PopupController
    {
        protected readonly SlotPopupController _slotPopupController;
        protected readonly SlotUiControlFactory _uiControlFactory;

        public Slot242PopupController(IEventAggregator eventAggregator, SlotUiControlFactory uiControlFactory)
        {
            // The popup controller is created here from the aggregator rather than injected.
            _slotPopupController = new SlotPopupController(eventAggregator);
            _uiControlFactory = uiControlFactory;
        }

        public async Task ShowPopupAsync(string path, long winAmount)
        {
            try
            {
                InnerJackpotPopupV3 innerJackpotPopupV3 = await _uiControlFactory.CreateAndInitializeAsync<InnerJackpotPopupV3>(path);
                innerJackpotPopupV3.SetWin(winAmount);
                await _slotPopupController.ShowAsyncV3(innerJackpotPopupV3);
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
