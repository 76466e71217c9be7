/*
 * Builds the start popup data from the current response only and waits for the common start popup
 * to complete. It then sends PopupIsClosed and a Started message with the same four values. Unlike
 * the re-trigger controller, it never reads the previous response.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common;
using Slots.Common.BlockingAction;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers
{
    /// <summary>
    /// Shows the slot's common free spins start popup with the free spins of the current spin, as
    /// FreeSpinStartPopupComponent does, then tells that the popup is closed and the free spins started.
    /// </summary>
    public class FreeSpinStartController : IFreeSpinStartController
    {
        private readonly IMachineOpenPopupManager _popupManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public FreeSpinStartController(IMachineOpenPopupManager popupManager, IEventAggregator eventAggregator,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _popupManager = popupManager;
            _eventAggregator = eventAggregator;
            _responseProvider = responseProvider;
        }

        public async Task ShowPopupAsync(CancellationToken token)
        {
            var current = _responseProvider.Current;
            // The current count is always 0 and the amount is the number of FreeSpins entries. For
            // example, 8 entries with a total of 8 give 0, 8, 8 and the mode id.
            var dto = new FreeSpinStartDto(0, current.TotalFreeSpins, current.FreeSpins.Count, current.freeSpinModeId);
            await _popupManager.OpenPopupAsync<FreeSpinsStartPopupController, FreeSpinStartDto, Unit>(dto, token,
                BlockingActionCommandType.FreeSpinsStartPopup);
            // Both messages are sent only after the popup completes; a cancelled or failed popup
            // task ends the method before either one.
            _eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
            _eventAggregator.SendMessage(new Started(dto.CurrentFreeSpins, dto.TotalFreeSpins, dto.FreeSpinsAmount, dto.FreeSpinModeId));
        }
    }
}
