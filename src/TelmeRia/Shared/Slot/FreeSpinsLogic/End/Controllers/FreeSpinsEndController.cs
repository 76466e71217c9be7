using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common;
using Slots.Common.BlockingAction;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Data;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers
{
    /// <summary>
    /// Shows the slot's common end of free spins popup with the coins and spins of the response that
    /// ended them, then tells that the popup is closed and the free spins ended.
    /// </summary>
    public class FreeSpinsEndController : IFreeSpinsEndController
    {
        private readonly IMachineOpenPopupManager _popupManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public FreeSpinsEndController(IMachineOpenPopupManager popupManager, IEventAggregator eventAggregator,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _popupManager = popupManager;
            _eventAggregator = eventAggregator;
            _responseProvider = responseProvider;
        }

        public async Task ShowPopupAsync(CancellationToken token)
        {
            var response = _responseProvider.Current;
            var dto = new EndFreeSpinDto(response.FreeSpinsAmount, response.TotalFreeSpins, response.freeSpinModeId);
            await _popupManager.OpenPopupAsync<FreeSpinsEndPopupController, EndFreeSpinDto, Unit>(dto, token,
                BlockingActionCommandType.FreeSpinsEndPopup);
            _eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
            _eventAggregator.SendMessage<Ended>();
        }
    }
}
