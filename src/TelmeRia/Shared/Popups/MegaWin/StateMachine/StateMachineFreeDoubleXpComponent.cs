using Monosyne;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups.MegaWin.FreeDoubleXp;
using TelmeRia.Slot.Components;

namespace TelmeRia.Shared.Popups.MegaWin.StateMachine
{
    /// <summary>
    /// Shows the free double XP popup when the game state machine stops on a spin whose win type
    /// is a free-XP big win; the popup waits in the popup queue for the ones before it.
    /// </summary>
    public class StateMachineFreeDoubleXpComponent : SlotComponent
    {
        private readonly IMachineOpenPopupManager _popupManager;

        public StateMachineFreeDoubleXpComponent(IMachineOpenPopupManager popupManager)
        {
            _popupManager = popupManager;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.Stop.ParamedEntered += OnStop;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
                GameStateMachine.Stop.ParamedEntered -= OnStop;

            base.Unsubscribe();
        }

        private void OnStop(SpinResponse current, SpinResponse previous)
        {
            if (current.WinType.IsFreeXpBigWin())
                _popupManager.OpenPopupAsync<ShowExtraWinPopupController<FreeDoubleXpPopup>, Unit, Unit>(
                    Unit.Nothing, MachineEnvironment.CancellationTokenSource.Token);
        }
    }
}
