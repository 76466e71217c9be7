using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.BaseGame
{
    /// <summary>
    /// The reels game of a slot driven by the game state machine component (NewGameStateMachineComponent),
    /// which stops its reels when the line count changes. It has no reels game logic: its spins and stops go to the
    /// game state machine, and its auto spins go on each time the machine is back at Idle, the last one ending them (AutoSpinsFinished).
    /// </summary>
    public class NewReelsGame : BaseReelsGame
    {
        public NewReelsGame(IGameConfig gameConfig) : base(gameConfig)
        {
        }

        private IGameStateMachine<SpinResponse> GameStateMachine =>
            GameEnvironment.GetGameStateMachine<IGameStateMachine<SpinResponse>>();

        public override void DoSpin()
        {
            GameStateMachine.DoSpin();
        }

        public override void DoStop()
        {
            GameStateMachine.DoStop();
        }

        public override void StartAutoSpin(long count)
        {
            GameStateMachine.Idle.Entered -= OnIdleEntered;
            GameStateMachine.Idle.Entered += OnIdleEntered;
            base.StartAutoSpin(count);
        }

        /// <summary>
        /// The spin under way is the last one.
        /// </summary>
        public override void StopAutoSpin()
        {
            _autoSpinsCount = 0;
            _lastAutoSpin = true;
        }

        private void OnIdleEntered()
        {
            if (!_lastAutoSpin)
            {
                DoAutoSpin();
                return;
            }

            GameStateMachine.Idle.Entered -= OnIdleEntered;
            _lastAutoSpin = false;
            RaiseAutoSpinsFinished();
        }
    }
}
