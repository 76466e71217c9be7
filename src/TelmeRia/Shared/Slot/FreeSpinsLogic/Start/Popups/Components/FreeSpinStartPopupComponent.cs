using System.Threading;
using Monosyne;
using Slots.Common.BlockingAction;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers;
using TelmeRia.Slot.Components;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Components
{
    /// <summary>
    /// Opens the free spins start popup with the spins the spin gave, whenever the listener tells
    /// that free spins start.
    /// </summary>
    public class FreeSpinStartPopupComponent : SlotComponent
    {
        private readonly IFreeSpinStartPopupListener _listener;
        private readonly IMachineOpenPopupManager _popupManager;
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        public FreeSpinStartPopupComponent(IFreeSpinStartPopupListener listener, IMachineOpenPopupManager popupManager)
        {
            _listener = listener;
            _popupManager = popupManager;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _listener.FreeSpinStart += OnFreeSpinStart;
            _listener.Subscribe();
        }

        public override void Unsubscribe()
        {
            _listener.UnSubscribe();
            _listener.FreeSpinStart -= OnFreeSpinStart;
            base.Unsubscribe();
        }

        private void OnFreeSpinStart(SpinResponse current, SpinResponse previous)
        {
            var dto = new FreeSpinStartDto(0, current.TotalFreeSpins, current.FreeSpins.Count, current.freeSpinModeId);
            _popupManager.OpenPopupAsync<FreeSpinsStartPopupController, FreeSpinStartDto, Unit>(dto, _cancellationTokenSource.Token,
                BlockingActionCommandType.FreeSpinsStartPopup);
        }

        public override void Dispose()
        {
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource.Dispose();
            base.Dispose();
        }
    }
}
