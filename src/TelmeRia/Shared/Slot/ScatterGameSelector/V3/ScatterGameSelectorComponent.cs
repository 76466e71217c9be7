using System;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.StagesBase;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using TelmeRia.Slot;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.ScatterGameSelector;

namespace TelmeRia.Shared.Slot.ScatterGameSelector.V3
{
    /// <summary>
    /// When the game state machine enters its scatter state, shows the scatter choice popup; the
    /// button pressed is sent to the server as the scatter request, the answer is shown, and once
    /// the popup closes the game picked starts (free spins, respins) or the machine goes on
    /// (coins, bonus) by resuming the state machine with the spin's response.
    /// </summary>
    public abstract class ScatterGameSelectorComponent : SlotComponent
    {
        private readonly IStageHolder _stageHolder;

        protected ScatterGameSelectorComponent(IStageHolder stageHolder)
        {
            _stageHolder = stageHolder;
        }

        protected ScatterGameSelectorPopup Popup { get; private set; }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.Scatter.ParamedEntered += OnScatterEntered;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
                GameStateMachine.Scatter.ParamedEntered -= OnScatterEntered;
            base.Unsubscribe();
        }

        private void OnScatterEntered(SpinResponse current, SpinResponse previous)
        {
            TryShowPopup(current);
        }

        /// <summary>
        /// A cancelled stage ends the choice without starting a game.
        /// </summary>
        protected virtual async void TryShowPopup(SpinResponse response)
        {
            try
            {
                await ShowPopupAsync(_stageHolder.CurrentStage.StageCancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
        }

        protected virtual async Task ShowPopupAsync(CancellationToken token)
        {
            Popup = CreateScatterPopup();
            Popup.Configure(GetPopupConfiguration());
            Popup.ButtonSelected += OnButtonSelected;
            GameSelected gameSelected;
            try
            {
                gameSelected = await _stageHolder.CurrentStage.Screen.ShowModalPopupV3Async(Popup, token);
            }
            finally
            {
                Popup.ButtonSelected -= OnButtonSelected;
                Popup.Dispose();
                Popup = null;
            }

            StartSelectedGame(gameSelected, CurrentResponse);
        }

        protected virtual ScatterGameSelectorPopup CreateScatterPopup()
        {
            return MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<ScatterGameSelectorPopup>(GetPopupConfiguration().ScenePath);
        }

        protected virtual ScatterPopupConfigurationDto GetPopupConfiguration()
        {
            return new ScatterPopupConfigurationDto();
        }

        /// <summary>
        /// No answer from the server leaves the popup open.
        /// </summary>
        private async void OnButtonSelected(int selectedId)
        {
            var popup = Popup;
            var response = await MachineEnvironment.DoScatterRequestAsync(selectedId);
            if (response == null || popup != Popup)
                return;

            popup.ShowFinalAnimation(ParseResponse(response, selectedId));
        }

        /// <summary>
        /// The game of the pressed choice: free spins or respins with their count as TotalWin, a
        /// bonus, or coins with the scatter's total win.
        /// </summary>
        protected virtual GameSelected ParseResponse(ScatterResponse response, int selectedId)
        {
            var gameSelected = new GameSelected(response.ScatterInfos, selectedId);
            var info = gameSelected.SelectedInfo;
            if (info.Bonus)
            {
                gameSelected.Type = FeaturedType.Bonus;
            }
            else if (info.FreeSpinCount > 0)
            {
                gameSelected.Type = FeaturedType.FreeSpins;
                gameSelected.TotalWin = info.FreeSpinCount;
            }
            else if (info.ReSpinCount > 0)
            {
                gameSelected.Type = FeaturedType.Respins;
                gameSelected.TotalWin = info.ReSpinCount;
            }
            else
            {
                gameSelected.Type = FeaturedType.Coins;
                gameSelected.TotalWin = (long) response.TotalWin;
            }

            return gameSelected;
        }

        /// <summary>
        /// A selection of no type (a machine that set the response up itself) starts nothing here.
        /// </summary>
        private void StartSelectedGame(GameSelected gameSelected, SpinResponse response)
        {
            switch (gameSelected?.Type)
            {
                case FeaturedType.FreeSpins:
                    StartFreeSpins(gameSelected, response);
                    break;
                case FeaturedType.Respins:
                    StartReSpins(gameSelected, response);
                    break;
                case FeaturedType.Bonus:
                case FeaturedType.Coins:
                    GameStateMachine.Resume();
                    break;
            }
        }

        protected virtual void StartFreeSpins(GameSelected gameSelected, SpinResponse response)
        {
            response.BeginFreeSpins(gameSelected.SelectedInfo.Id, (int) gameSelected.TotalWin);
            GameStateMachine.Resume();
        }

        protected virtual void StartReSpins(GameSelected gameSelected, SpinResponse response)
        {
            response.ReSpinCount = (int) gameSelected.TotalWin;
            GameStateMachine.Resume();
        }
    }
}
