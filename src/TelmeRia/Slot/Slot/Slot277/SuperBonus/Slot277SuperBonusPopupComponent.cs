/*
 * Reacts to clicks on the top panel's bet indicator, but only from when the game state machine
 * enters Idle until it enters MakeRequest. Subscribe hooks those two Entering events, which attach
 * and detach the click handler. On a click, the "IsIndicatorCanPress" condition must hold. If it
 * does and the indicator is enabled, data from the super bonus provider opens the tooltip popup
 * through the popup manager. Otherwise the bet controller switches to an eligible bet. The popup
 * is tied to the current stage's cancellation token, and cancellation ends the open quietly.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot277.AverageBet;
using TelmeRia.Slot.Components;
using Monosyne;
using Monosyne.Fsm;
using Slots.Common.BlockingAction;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot277.SuperBonus
{
    public class Slot277SuperBonusPopupComponent : SlotComponent
    {
        private readonly Slot277AverageBetIndicatorScreen _topPanelScreen;
        private readonly Slot277SuperBonusDataProvider _dataProvider;
        private readonly Slot277AverageBetController _betController;
        private readonly IGameStateMachine<SpinResponse> _gameStateMachine;
        private readonly IMachineOpenPopupManager _machineOpenPopupManager;
        private readonly IStageHolder _stageHolder;

        /// <summary>
        /// Fetched once in the constructor by key and evaluated again on every click, so its result
        /// reflects the moment of the click.
        /// </summary>
        private readonly ICondition _indicatorCanPressCondition;

        public Slot277SuperBonusPopupComponent(
            Slot277AverageBetIndicatorScreen topPanelScreen,
            Slot277SuperBonusDataProvider dataProvider,
            Slot277AverageBetController betController,
            IGameStateMachine<SpinResponse> gameStateMachine,
            IMachineOpenPopupManager machineOpenPopupManager,
            IStageHolder stageHolder,
            IConditionProvider conditionProvider)
        {
            _topPanelScreen = topPanelScreen;
            _dataProvider = dataProvider;
            _betController = betController;
            _gameStateMachine = gameStateMachine;
            _machineOpenPopupManager = machineOpenPopupManager;
            _stageHolder = stageHolder;

            _indicatorCanPressCondition = conditionProvider.GetCondition<ICondition>("IsIndicatorCanPress");
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Entering Idle makes the indicator clickable, and entering MakeRequest makes it inert
            // again. Clicks during a spin request therefore never reach OnSuperWheelButtonClicked.
            _gameStateMachine.GetIdle().Entering += SubscribeIndicatorButton;
            _gameStateMachine.GetMakeRequest().Entering += UnsubscribeIndicatorButton;
        }

        public override void Unsubscribe()
        {
            // Removes the state hooks before base teardown, mirroring Subscribe in reverse order.
            _gameStateMachine.GetIdle().Entering -= SubscribeIndicatorButton;
            _gameStateMachine.GetMakeRequest().Entering -= UnsubscribeIndicatorButton;
            base.Unsubscribe();
        }

        private void SubscribeIndicatorButton()
        {
            _topPanelScreen.OnIndicatorClicked += OnSuperWheelButtonClicked;
        }

        private void UnsubscribeIndicatorButton()
        {
            _topPanelScreen.OnIndicatorClicked -= OnSuperWheelButtonClicked;
        }
        

        /// <summary>
        /// Uses async void because it is an event handler. A click is silently ignored while the
        /// condition is not satisfied.
        /// </summary>
        private async void OnSuperWheelButtonClicked()
        {
            if (!_indicatorCanPressCondition.IsSatisfied())
            {
                return;
            }
            
            await PerformBetIndicatorActionAsync();
        }

        private async Task PerformBetIndicatorActionAsync()
        {
            // Reads the token from the stage current at click time. If that stage is cancelled,
            // the popup open below throws OperationCanceledException.
            var cancellationToken = _stageHolder.CurrentStage.StageCancellationToken;

            // When enabled, the indicator shows the tooltip. When disabled, the click instead sets
            // an eligible bet and opens nothing.
            if (_topPanelScreen.IsIndicatorEnabled)
            {
                await OpenSuperBonusPopupAsync(cancellationToken);
            }
            else
            {
                _betController.SetEligibleBet();
            }
        }

        private async Task OpenSuperBonusPopupAsync(CancellationToken cancellationToken)
        {
            // Swallows only cancellation, so a stage teardown while the popup is open or opening
            // ends this method without error.
            try
            {
                // Takes a data snapshot when the popup opens. Later changes in the provider do not
                // update an open popup.
                var popupDto = _dataProvider.GetData();

                await _machineOpenPopupManager.OpenPopupAsync<Slot277SuperBonusTooltipPopupController, Slot277SuperBonusPopupDto, Unit>(
                    popupDto, cancellationToken, BlockingActionCommandType.IndicatorTooltip, true);
            }
            catch (OperationCanceledException) { }
        }
    }
}
