/*
 * Opens the free spins start popup when the listener reports a start, and keeps the
 * FreeSpins.Start awaiter held until that popup is done. The listener callback stores the popup
 * task, and the Start message from the event aggregator awaits it before releasing the awaiter. A
 * Start message handled before the callback waits on the earlier task, which is already completed
 * before the first popup opens.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common;
using Slots.Common.BlockingAction;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers;
using TelmeRia.Slot.Components;
using FreeSpins = TelmeRia.Core.EventArgs.FreeSpins;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Components
{
    /// <summary>
    /// Opens the free spins start popup with the spins the spin gave, whenever the listener tells
    /// that free spins start.
    /// </summary>
    public class FreeSpinStartPopupComponent : SlotComponent, IListener<FreeSpins.Start>
    {
        private readonly IFreeSpinStartPopupListener _listener;
        private readonly IMachineOpenPopupManager _popupManager;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Shared by all popups this component opens. Dispose cancels it, ending any popup still
        /// shown.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// This starts completed, so a Start message with no popup opened yet releases its awaiter
        /// immediately.
        /// </summary>
        private Task _popup = Task.CompletedTask;

        public FreeSpinStartPopupComponent(IFreeSpinStartPopupListener listener, IMachineOpenPopupManager popupManager,
            IEventAggregator eventAggregator)
        {
            _listener = listener;
            _popupManager = popupManager;
            _eventAggregator = eventAggregator;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _listener.FreeSpinStart += OnFreeSpinStart;
            _listener.Subscribe();
            _eventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            // Undoes Subscribe in reverse order.
            _eventAggregator.RemoveListener(this);
            _listener.UnSubscribe();
            _listener.FreeSpinStart -= OnFreeSpinStart;
            base.Unsubscribe();
        }

        private void OnFreeSpinStart(SpinResponse current, SpinResponse previous)
        {
            // The data matches what FreeSpinStartController builds: current count 0, the
            // response's total, and FreeSpins.Count as the amount. Previous is unused, and each
            // new start replaces the stored task.
            var dto = new FreeSpinStartDto(0, current.TotalFreeSpins, current.FreeSpins.Count, current.freeSpinModeId);
            _popup = _popupManager.OpenPopupAsync<FreeSpinsStartPopupController, FreeSpinStartDto, Unit>(dto, _cancellationTokenSource.Token,
                BlockingActionCommandType.FreeSpinsStartPopup);
        }

        /// <summary>
        /// The machine waits on the start's awaiter until the popup the listener opened for it is closed.
        /// </summary>
        public async void Handle(FreeSpins.Start message)
        {
            await _popup;
            message.Awaiter?.Release();
        }

        public override void Dispose()
        {
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource.Dispose();
            base.Dispose();
        }
    }
}
