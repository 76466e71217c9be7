/*
 * Starts the leaderboard panel once, when the game state machine first enters its init-game state.
 * Subscribe attaches the handler, and the handler detaches itself before awaiting the controller,
 * so entering that state again does not start a second setup.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Controller;
using Monosyne.Fsm;
using Slots.Common.StagesBase;
using System;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard
{
    internal class Slot272LeaderBoardComponent : SlotComponent
    {
        private readonly IStageHolder _stageHolder;
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly Slot272LeaderBoardController _leaderBoardController;

        public Slot272LeaderBoardComponent(IStageHolder stageHolder,
            IGameStateMachine<SpinResponse> stateMachine,
            Slot272LeaderBoardController leaderBoardController)
        {
            _stageHolder = stageHolder;
            _stateMachine = stateMachine;
            _leaderBoardController = leaderBoardController;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.GetInitGame().Entered += OnInitialize;
        }

        /// <summary>
        /// Nothing awaits this event handler. The current stage's cancellation token is read when
        /// the handler runs and is passed to the controller.
        /// </summary>
        private async void OnInitialize()
        {
            _stateMachine.GetInitGame().Entered -= OnInitialize;

            // Cancellation is caught and dropped, so a cancelled stage ends setup quietly instead
            // of raising from the handler.
            try
            {
                await _leaderBoardController.InitializeLeaderBoardPanelAsync(_stageHolder.CurrentStage.StageCancellationToken);
            }
            catch (OperationCanceledException)
            {

            }
        }
    }
}
