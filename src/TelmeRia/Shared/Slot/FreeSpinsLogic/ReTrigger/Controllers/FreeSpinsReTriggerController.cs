/*
 * Shows the re-trigger popup for the responses the provider currently holds. Once the popup task
 * completes it sends PopupIsClosed and then a Started message built from the same four values as
 * the popup.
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
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Popups.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Controllers
{
    /// <summary>
    /// Shows the re-trigger popup with the free spins the current spin adds to the running ones (the
    /// growth of the total), then tells that the popup is closed and the free spins go on.
    /// </summary>
    public class FreeSpinsReTriggerController : IFreeSpinsReTriggerController
    {
        private readonly IMachineOpenPopupManager _popupManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public FreeSpinsReTriggerController(IMachineOpenPopupManager popupManager, IEventAggregator eventAggregator,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _popupManager = popupManager;
            _eventAggregator = eventAggregator;
            _responseProvider = responseProvider;
        }

        public async Task ShowPopupAsync(CancellationToken token)
        {
            var current = _responseProvider.Current;
            var previous = _responseProvider.Previous;
            // A null previous response counts as 0. For example, a previous CurrentFreeSpins of 4
            // and TotalFreeSpins of 10, with a current total of 15, give a current count of 4, a
            // total of 15 and 5 added spins.
            var dto = new FreeSpinStartDto(previous?.CurrentFreeSpins ?? 0, current.TotalFreeSpins,
                current.TotalFreeSpins - (previous?.TotalFreeSpins ?? 0), current.freeSpinModeId);
            await _popupManager.OpenPopupAsync<FreeSpinsReTriggerPopupController, FreeSpinStartDto, Unit>(dto, token,
                BlockingActionCommandType.FreeSpinsStartPopup);
            // These lines are not reached if the popup task throws, for example on cancellation,
            // so neither message is sent then.
            _eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
            _eventAggregator.SendMessage(new Started(dto.CurrentFreeSpins, dto.TotalFreeSpins, dto.FreeSpinsAmount, dto.FreeSpinModeId));
        }
    }
}
