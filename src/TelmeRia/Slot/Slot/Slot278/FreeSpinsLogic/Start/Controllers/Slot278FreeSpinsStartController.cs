/*
 * Runs the start-of-free-spins step. It reads the start data once, opens the start popup through
 * the popup manager as a blocking FreeSpinsStartPopup action, and waits for it to close. It then
 * sends a popup-closed message followed by a Started message built from the same DTO, so the
 * announced counts match what the popup showed.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.Start.Data;
using Monosyne;
using Slots.Common;
using Slots.Common.BlockingAction;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.Start.Controllers
{
    public class Slot278FreeSpinsStartController : IFreeSpinStartController
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly Slot278FreeSpinsStartDataProvider _dataProvider;
        private readonly IMachineOpenPopupManager _popupManager;

        public Slot278FreeSpinsStartController(IMachineOpenPopupManager popupManager, IEventAggregator eventAggregator, Slot278FreeSpinsStartDataProvider dataProvider)
        {
            _popupManager = popupManager;
            _eventAggregator = eventAggregator;
            _dataProvider = dataProvider;
        }

        public async Task ShowPopupAsync(CancellationToken token)
        {
            var dto = _dataProvider.GetData();

            await _popupManager.OpenPopupAsync<
                    Slot278FreeSpinsStartPopupController,
                    Slot278FreeSpinsStartDto,
                    Unit
                >(dto, token, BlockingActionCommandType.FreeSpinsStartPopup, true);

            _eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
            // Started takes the current spins, total spins, awarded amount and mode id in that
            // order. It is sent only after the popup-closed message.
            _eventAggregator.SendMessage(new Started(
                dto.CurrentFreeSpins,
                dto.TotalFreeSpins,
                dto.FreeSpinsAmount,
                dto.FreeSpinModeId));
        }
    }
}
