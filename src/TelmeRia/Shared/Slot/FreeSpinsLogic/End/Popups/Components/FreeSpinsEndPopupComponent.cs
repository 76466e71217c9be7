/*
 * Opens the end of free spins popup when the listener reports that free spins ended, and holds the
 * FreeSpins.End awaiter until that popup is done. The listener callback starts the popup and keeps
 * its task; the End message from the event aggregator awaits that task and then releases the
 * awaiter. If the End message arrives before the listener callback, it waits on the previous
 * popup's task instead. Before any popup has opened, that task is already completed.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common;
using Slots.Common.BlockingAction;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Data;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using TelmeRia.Slot.Components;
using FreeSpins = TelmeRia.Core.EventArgs.FreeSpins;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components
{
    /// <summary>
    /// Opens the end of free spins popup with the coins and spins of the spin that ended them,
    /// whenever the listener tells that the free spins ended.
    /// </summary>
    public class FreeSpinsEndPopupComponent : SlotComponent, IListener<FreeSpins.End>
    {
        private readonly IFreeSpinEndPopupListener _listener;
        private readonly IMachineOpenPopupManager _popupManager;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// One token is shared by every popup this component opens. Dispose cancels it, which
        /// cancels any popup still open.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// This starts completed, so an End message that comes before any popup releases its
        /// awaiter at once.
        /// </summary>
        private Task _popup = Task.CompletedTask;

        public FreeSpinsEndPopupComponent(IFreeSpinEndPopupListener listener, IMachineOpenPopupManager popupManager,
            IEventAggregator eventAggregator)
        {
            _listener = listener;
            _popupManager = popupManager;
            _eventAggregator = eventAggregator;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _listener.EndFreeSpin += OnEndFreeSpin;
            _listener.Subscribe();
            _eventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            // Undoes Subscribe in reverse order.
            _eventAggregator.RemoveListener(this);
            _listener.UnSubscribe();
            _listener.EndFreeSpin -= OnEndFreeSpin;
            base.Unsubscribe();
        }

        private void OnEndFreeSpin(SpinResponse current, SpinResponse previous)
        {
            // The amount, the total and the mode id all come from the response that ended the free
            // spins; previous is not used. A new end replaces the kept task.
            var dto = new EndFreeSpinDto(current.FreeSpinsAmount, current.TotalFreeSpins, current.freeSpinModeId);
            _popup = _popupManager.OpenPopupAsync<FreeSpinsEndPopupController, EndFreeSpinDto, Unit>(dto, _cancellationTokenSource.Token,
                BlockingActionCommandType.FreeSpinsEndPopup);
        }

        /// <summary>
        /// The machine waits on the end's awaiter until the popup the listener opened for it is closed.
        /// </summary>
        public async void Handle(FreeSpins.End message)
        {
            await _popup;
            // Release is null-conditional, so a message without an awaiter only waits for the
            // popup.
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
