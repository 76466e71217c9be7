using System;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Shared.Slot.ScatterGame
{
    /// <summary>
    /// When the game state machine enters its scatter state with a spin whose minigame is one of the scatter
    /// bonus's ids, plays that bonus (a wheel); the prize it lands on starts free spins or a minigame, which the
    /// state machine then runs once it is resumed.
    /// </summary>
    internal class FreeSpinsOrMinigameScatterComponent : SlotComponent
    {
        protected readonly ISlotBonus _scatterBonus;

        public FreeSpinsOrMinigameScatterComponent(ISlotBonus scatterBonus)
        {
            _scatterBonus = scatterBonus;
        }

        public override void Initialize()
        {
            base.Initialize();
            _scatterBonus.InitializeData(MachineEnvironment);
        }

        public override void Unload(LoadContext context)
        {
            _scatterBonus.UnloadBonus();
            base.Unload(context);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.Scatter.Entered += ScatterOnEntered;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
                GameStateMachine.Scatter.Entered -= ScatterOnEntered;
            base.Unsubscribe();
        }

        /// <summary>
        /// A cancelled bonus leaves the state machine paused.
        /// </summary>
        protected virtual async void ScatterOnEntered()
        {
            if (!_scatterBonus.BonusIds.Contains(SpinResult.minigameId))
                return;

            try
            {
                MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>();
                var result = await _scatterBonus.Run(SpinResult);
                ProcessResult(result);
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Writes the bonus's prize into the scatter response: free spins of its scatter info's mode, or else
        /// the minigame of that id; then resumes the state machine.
        /// </summary>
        protected virtual void ProcessResult(ProgressBonusResult result)
        {
            var response = GameStateMachine.Scatter.CurrentResponse;
            var info = result.ScatterInfo;
            if (info.FreeSpinCount > 0)
            {
                response.BeginFreeSpins(info.Id, info.FreeSpinCount);
            }
            else
            {
                response.miniGameId = info.Id;
                response.IsBonus = true;
            }

            MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsClosed>();
            GameStateMachine.Resume();
        }
    }
}
