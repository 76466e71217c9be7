using System.Threading;
using Monosyne;
using Slots.Common.BlockingAction;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Data;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using TelmeRia.Slot.Components;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components
{
    /// <summary>
    /// Opens the end of free spins popup with the coins and spins of the spin that ended them,
    /// whenever the listener tells that the free spins ended.
    /// </summary>
    public class FreeSpinsEndPopupComponent : SlotComponent
    {
        private readonly IFreeSpinEndPopupListener _listener;
        private readonly IMachineOpenPopupManager _popupManager;
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        public FreeSpinsEndPopupComponent(IFreeSpinEndPopupListener listener, IMachineOpenPopupManager popupManager)
        {
            _listener = listener;
            _popupManager = popupManager;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _listener.EndFreeSpin += OnEndFreeSpin;
            _listener.Subscribe();
        }

        public override void Unsubscribe()
        {
            _listener.UnSubscribe();
            _listener.EndFreeSpin -= OnEndFreeSpin;
            base.Unsubscribe();
        }

        private void OnEndFreeSpin(SpinResponse current, SpinResponse previous)
        {
            var dto = new EndFreeSpinDto(current.FreeSpinsAmount, current.TotalFreeSpins, current.freeSpinModeId);
            _popupManager.OpenPopupAsync<FreeSpinsEndPopupController, EndFreeSpinDto, Unit>(dto, _cancellationTokenSource.Token,
                BlockingActionCommandType.FreeSpinsEndPopup);
        }

        public override void Dispose()
        {
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource.Dispose();
            base.Dispose();
        }
    }
}
