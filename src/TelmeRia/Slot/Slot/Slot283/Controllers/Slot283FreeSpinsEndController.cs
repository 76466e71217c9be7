/*
 * Ends free spins by showing the Slot283 end popup with the amounts from the current spin
 * response. It waits until the popup closes, then announces that the popup closed and that free
 * spins ended.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Data;

namespace TelmeRia.Slot.Slot.Slot283.Controllers
{
    public class Slot283FreeSpinsEndController : IFreeSpinsEndController
    {
        private readonly IMachineOpenPopupManager _machineOpenPopupManager;
        private readonly Slots.Common.IEventAggregator _eventAggregator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot283FreeSpinsEndController(IMachineOpenPopupManager machineOpenPopupManager, Slots.Common.IEventAggregator eventAggregator, IResponseProvider<SpinResponse> responseProvider)
        {
            _machineOpenPopupManager = machineOpenPopupManager;
            _eventAggregator = eventAggregator;
            _responseProvider = responseProvider; 
        }

        public async Task ShowPopupAsync(CancellationToken token)
        {
            // The response is read when the popup is shown, not when the controller is built.
            var response = _responseProvider.Current;
            var dto = new EndFreeSpinDto(response.FreeSpinsAmount, response.TotalFreeSpins);
            // Both messages below are sent only after this await finishes; if the popup call
            // throws, neither is sent.
            await _machineOpenPopupManager.OpenPopupAsync<Slot283FreeSpinsEndPopupController, EndFreeSpinDto, Monosyne.Unit>(dto, token);
            _eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
            // The order is fixed: PopupIsClosed goes first, then the free-spins Ended event.
            _eventAggregator.SendMessage<Ended>();
        }
    }
}
