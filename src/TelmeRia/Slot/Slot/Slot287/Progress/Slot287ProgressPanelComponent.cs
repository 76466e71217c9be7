/*
 * Keeps a progress panel in step with the spin state machine. On game init and after each stop, it
 * sends the controller the average total bet (rounded down) and the global progress value, both
 * read from the current spin response. It also switches the panel between free-spins and base-game
 * modes as free spins begin, are recovered or end. Subscribe must run before these states fire,
 * and Unsubscribe detaches the same five handlers in reverse order.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot287.Config;
using TelmeRia.Slot.Slot.Slot287.ReSpins;
using Monosyne.Fsm;
using System;

namespace TelmeRia.Slot.Slot.Slot287.Progress
{
    internal class Slot287ProgressPanelComponent : SlotComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly Slot287ProgressPanelController _controller;
        private readonly IResponseProvider<SpinResponse> _response;
        private readonly Slot287CommonConfig _config;

        /// <summary>
        /// The progress counter stored in the current response under the configured global id, read
        /// fresh on every access.
        /// </summary>
        private int CurrentProgress => _response.Current.GetProgressValue(_config.GlobalProgressId);

        /// <summary>
        /// Average bet times line count, rounded down. For example, a 0.37 average bet over 20
        /// lines gives 7.4, which is floored to 7.
        /// </summary>
        private double AverageTotalBet => Math.Floor(_response.Current.GetAverageBet() * _response.Current.LinesCount);

        public Slot287ProgressPanelComponent(
            Slot287ProgressPanelController controller,
            IGameStateMachine<SpinResponse> stm,
            IResponseProvider<SpinResponse> response,
            Slot287CommonConfig config)
        {
            _stm = stm;
            _controller = controller;
            _response = response;
            _config = config;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            _stm.GetInitGame().Entering += OnInitGame;
            // Free-spins mode is entered both when the scatter state exits in live play and when a
            // free-spin session is recovered.
            _stm.GetScatter().Exited += OnFreeSpinsStart;
            _stm.GetFreeSpinRecovery().Entering += OnFreeSpinsStart;
            _stm.GetEndOfFreeSpins().Entering += OnFreeSpinsEnd;
            _stm.GetStop().Entered += OnStop;
        }

        public override void Unsubscribe()
        {
            // Lets Unsubscribe run without throwing if the component was built with a null state
            // machine.
            if (_stm != null)
            {
                _stm.GetStop().Entered -= OnStop;
                _stm.GetEndOfFreeSpins().Entering -= OnFreeSpinsEnd;
                _stm.GetFreeSpinRecovery().Entering -= OnFreeSpinsStart;
                _stm.GetScatter().Exited -= OnFreeSpinsStart;
                _stm.GetInitGame().Entering -= OnInitGame;
            }

            base.Unsubscribe();
        }

        private void OnInitGame()
        {
            _controller.SetAverageBet(Math.Floor(AverageTotalBet));
            _controller.SetProgress(CurrentProgress);
        }

        private void OnFreeSpinsStart()
        {
            _controller.SetFreeSpinsMode();
        }

        private void OnFreeSpinsEnd()
        {
            _controller.SetBaseGameMode();
        }

        private void OnStop()
        {
            _controller.SetAverageBet(Math.Floor(AverageTotalBet));

            // Progress is refreshed only when the stopped spin leaves no free spins and no
            // respins. With TotalFreeSpins of 3, the panel keeps its previous progress while the
            // bet is still updated.
            if (_response.Current.TotalFreeSpins == 0 && _response.Current.ReSpinCount == 0)
            {
                _controller.SetProgress(CurrentProgress);
            }
        }
    }
}
