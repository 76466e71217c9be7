using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// The footer's total win in free spins, counted by the footer's free spins total win
    /// controller: it starts from nothing when free spins start, counts up to the free spins amount
    /// after each winning free spin, and the free spins texts go away when free spins stop.
    /// </summary>
    public class TotalWinAnimationComponentNew : SlotComponent, IRunnerComponent
    {
        protected readonly IFooterWithTotalWin _footer;
        protected readonly IFooterFreeSpinsTotalWinController _totalWinController;
        protected SlotStateProvider _slotState;

        /// <summary>
        /// The free spins amount of the last request.
        /// </summary>
        protected long FreeSpinsAmount { get; private set; }

        public TotalWinAnimationComponentNew(IFooterWithTotalWin footer, IFooterFreeSpinsTotalWinController totalWinController)
        {
            _footer = footer;
            _totalWinController = totalWinController;
        }

        public override void Initialize()
        {
            base.Initialize();
            _slotState = MachineEnvironment.SlotState;
            _slotState.StartGeneralFreeSpins += OnStartGeneralFreeSpins;
            _slotState.StopGeneralFreeSpins += OnStopGeneralFreeSpins;
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
        }

        public override void Unsubscribe()
        {
            if (_slotState != null)
            {
                _slotState.StartGeneralFreeSpins -= OnStartGeneralFreeSpins;
                _slotState.StopGeneralFreeSpins -= OnStopGeneralFreeSpins;
            }

            if (GameStateMachine != null)
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;

            base.Unsubscribe();
        }

        public virtual void Run(Awaiter<bool> awaiter)
        {
            if (!_slotState.IsRegularFreespins)
                return;

            var response = LastResponse;
            if (response != null && (response.WinAmount > 0 || response.FreeSpinsMinimalWin > 0))
                _totalWinController.StartDigitAnimation(FreeSpinsAmount);
        }

        private void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            if (current != null)
                FreeSpinsAmount = (long)current.FreeSpinsAmount;
        }

        private void OnStartGeneralFreeSpins(SpinResponse response)
        {
            _totalWinController.ResetCurrentTotalWin();
            _footer.SetActiveFreeSpinsTexts(true);
        }

        private void OnStopGeneralFreeSpins(SpinResponse response)
        {
            _totalWinController.EndAnimation();
            _footer.SetActiveFreeSpinsTexts(false);
        }
    }
}
