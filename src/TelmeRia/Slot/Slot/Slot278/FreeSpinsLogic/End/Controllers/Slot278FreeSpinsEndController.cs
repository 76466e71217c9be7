/*
 * Runs the end-of-free-spins step. It builds the popup data from the data provider, opens the
 * popup through the machine popup manager as a blocking FreeSpinsEndPopup action, and waits for
 * the popup to close. It then sends the popup-closed message followed by the free spins Ended
 * message, in that order, so listeners learn the popup closed before free spins end.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.End.Data;
using Monosyne;
using Slots.Common;
using Slots.Common.BlockingAction;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.End.Controllers
{
    public class Slot278FreeSpinsEndController : IFreeSpinsEndController
    {
        private readonly IMachineOpenPopupManager _machineOpenPopupManager;
        private readonly Slot278FreeSpinsEndDataProvider _dataProvider;
        private readonly IEventAggregator _eventAggregator;

        public Slot278FreeSpinsEndController(
            IMachineOpenPopupManager machineOpenPopupManager,
            Slot278FreeSpinsEndDataProvider dataProvider,
            IEventAggregator eventAggregator)
        {
            _machineOpenPopupManager = machineOpenPopupManager;
            _dataProvider = dataProvider;
            _eventAggregator = eventAggregator;
        }

        public async Task ShowPopupAsync(CancellationToken token)
        {
            // The data is gathered when this call runs, so it reflects the response and progress
            // at the moment the popup opens. If this await throws, neither of the messages below
            // is sent.
            await _machineOpenPopupManager.OpenPopupAsync<
                    Slot278FreeSpinsEndPopupController,
                    Slot278FreeSpinsEndDto,
                    Unit
                >(_dataProvider.GetData(), token, BlockingActionCommandType.FreeSpinsEndPopup, true);

            _eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
            _eventAggregator.SendMessage<Ended>();
        }
    }
}
