/*
 * Shows the progression bonus map popup and applies the player's outcome to the spin flow. The map
 * opens either from Run, when the bonus runs, or when game initialization ends on a scatter
 * response. Each showing first announces a popup and requests the scatter result for choice 0. It
 * then builds the popup from the first two progressive states and waits for the popup to close.
 * Finally it rewrites the scatter state's current response: free spins start a bonus through the
 * state machine, and coins set the win amount. The state machine cached in GetStateMachineInternal
 * is shared by the subscription and the result step.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.ScatterGameSelector;
using Slots.Common.API.Model.Machine;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Events;

namespace TelmeRia.Slot.Slot.Slot135.ProgressBonus
{
    internal class Slot135ProgressionGameMapComponent : SlotComponent, ISlotBonus
    {
        /// <summary>
        /// The same index is used for the scatter request, the scatter info lookup and the bonus
        /// number, so all three refer to one entry.
        /// </summary>
        private const int ChoiceIndex = 0;

        private Slot135GameStateMachine<SpinResponse> _stateMachine;

        private SlotPopupController _popupController;

        public List<int> BonusIds { get; } = new List<int>();

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            // Caches the resolved machine. Subscribe, Unsubscribe and ProcessResult read this
            // field, and the subscriptions are skipped while it is still null.
            return _stateMachine = MachineEnvironment.GetGameStateMachine<Slot135GameStateMachine<SpinResponse>>();
        }

        public override void Initialize()
        {
            base.Initialize();
            _popupController = new SlotPopupController(MachineEnvironment.EventAggregator);
        }

        public void InitializeData(MachineEnvironment machineEnvironment)
        {
        }

        public override void Subscribe()
        {
            base.Subscribe();
            if (_stateMachine != null)
            {
                _stateMachine.InitGame.ParamedExited += OnGameInited;
            }
        }

        public override void Unsubscribe()
        {
            if (_stateMachine != null)
            {
                _stateMachine.InitGame.ParamedExited -= OnGameInited;
            }
            base.Unsubscribe();
        }

        /// <summary>
        /// Reopens the map when initialization ends on a scatter response, so a pending scatter is
        /// shown again after loading. Non-scatter responses do nothing.
        /// </summary>
        private async void OnGameInited(SpinResponse current, SpinResponse previous)
        {
            if (current.IsScatter)
            {
                await ShowMapAsync(current.ProgressiveStates);
            }
        }

        public async Task<ProgressBonusResult> Run(SpinResult spinResult)
        {
            // Bonus entry point. The returned result is empty because the outcome is written to
            // the state machine's response in ProcessResult instead.
            await ShowMapAsync(spinResult.progressiveStates);
            return new ProgressBonusResult();
        }

        private async Task ShowMapAsync(List<ProgressiveState> progressiveStates)
        {
            try
            {
                // Order matters here. The popup-opened message goes out before the server request,
                // the result is applied only after the popup has closed, and the closed message
                // comes last. A cancelled operation ends the sequence silently, so neither the
                // result nor the closed message is sent.
                MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsOpened>();
                var status = await GetStatusAsync();
                var panel = await CreateMapPopupAsync(progressiveStates, status);
                await _popupController.ShowAsyncV3(panel);
                ProcessResult(status);
                MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsClosed>();
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task<GameSelected> GetStatusAsync()
        {
            var response = await MachineEnvironment.DoScatterRequestAsync(ChoiceIndex);
            // A null response yields an EmptyGameSelected in place of server data. ProcessResult
            // then acts on whatever Type that object carries.
            if (response == null)
            {
                return new EmptyGameSelected();
            }

            // The bonus flag of the chosen scatter entry decides the outcome: true means free
            // spins and false means a coin win. The server total is cast to long.
            return new GameSelected(response.ScatterInfos, ChoiceIndex)
            {
                Type = response.ScatterInfos[ChoiceIndex].Bonus ? FeaturedType.FreeSpins : FeaturedType.Coins,
                TotalWin = (long)response.TotalWin
            };
        }

        private async Task<Slot135ProgressionGameMapPopup> CreateMapPopupAsync(List<ProgressiveState> progressiveStates, GameSelected status)
        {
            // Needs at least two progressive states: index 1 is read as the bonus meter and index
            // 0 as the base game meter.
            var bonus = progressiveStates[1];
            var base_game = progressiveStates[0];
            // The map position is the gap between the meters in base-size steps, minus one, using
            // integer division. For example, bonus 30, base 10 and base size 5 give 20 / 5 - 1 =
            // 3.
            var point = (bonus.currentProgress - base_game.currentProgress) / base_game.progressiveSize - 1;
            if (point < 0)
            {
                // A negative result falls back to the bonus size in base steps, minus one. For
                // example, equal meters give 0 / 5 - 1 = -1, and a bonus size of 40 then gives 40
                // / 5 - 1 = 7. The popup clamps the value afterwards.
                point = bonus.progressiveSize / base_game.progressiveSize - 1;
            }

            var panel = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<Slot135ProgressionGameMapPopup>(MachineEnvironment.CancellationTokenSource.Token);
            panel.SetProgress(point, status.TotalWin);
            return panel;
        }

        private void ProcessResult(GameSelected gameSelected)
        {
            // Edits the response held by the Scatter state in place, and clears its scatter flags
            // for every outcome.
            var response = _stateMachine.Scatter.CurrentResponse;
            response.ScatterType = null;
            response.IsScatter = false;

            switch (gameSelected.Type)
            {
                case FeaturedType.FreeSpins:
                    response.IsBonus = true;
                    // The chosen scatter entry's id becomes the bonus number before DoStart is
                    // called with the modified response.
                    response.BonusNumber = gameSelected.ScatterInfos[ChoiceIndex].Id;
                    _stateMachine.DoStart(response);
                    break;
                case FeaturedType.Coins:
                    // Coins only set the win amount, and no state transition is triggered here.
                    // Any other Type leaves just the cleared flags.
                    response.WinAmount = gameSelected.TotalWin;
                    break;
            }
        }

        public void UnloadBonus()
        {
        }
    }
}
