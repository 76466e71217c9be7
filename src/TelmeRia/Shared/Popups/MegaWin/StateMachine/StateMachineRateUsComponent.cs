using Monosyne;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;

namespace TelmeRia.Shared.Popups.MegaWin.StateMachine
{
    /// <summary>
    /// The rate-us popup on the game state machine: the first stop of the machine on a big, mega
    /// or super win shows it; the popup waits in the popup queue for the win popups before it.
    /// </summary>
    public class StateMachineRateUsComponent : SlotComponent
    {
        private readonly IMachineOpenPopupManager _popupManager;
        private bool _isAsked;

        public StateMachineRateUsComponent(IMachineOpenPopupManager popupManager)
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
            if (_isAsked || !current.WinType.IsBigWinOrMegaWin())
                return;

            _isAsked = true;
            _popupManager.OpenPopupAsync<ShowExtraWinPopupController<RateUsPopup>, Unit, Unit>(
                Unit.Nothing, MachineEnvironment.CancellationTokenSource.Token);
        }
    }
}
