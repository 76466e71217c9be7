using System;
using System.Threading.Tasks;
using Slots.Common.StagesBase;
using TelmeRia.Shared;
using ZALVETIA.Common.UserInterface.Popups;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// A state machine start bonus component that, when the game restarts in the middle of a bonus
    /// game, first tells the player so with the bonus recovery popup and starts the restored bonus once
    /// the popup is closed. A cancelled stage starts nothing.
    /// </summary>
    public class StateMachineStartBonusWithRestorePopupComponent : StateMachineStartBonusComponent
    {
        private readonly SlotUiControlFactory _slotUiControlFactory;
        private readonly IStageHolder _stageHolder;

        public StateMachineStartBonusWithRestorePopupComponent(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder)
        {
            _slotUiControlFactory = slotUiControlFactory;
            _stageHolder = stageHolder;
        }

        protected override async void OnBonusRecovery()
        {
            try
            {
                await ShowRestorePopupAsync();
            }
            catch (OperationCanceledException)
            {
                return;
            }

            if (_isDisposed)
            {
                return;
            }

            await StartBonusAsync(true);
        }

        private async Task ShowRestorePopupAsync()
        {
            var stage = _stageHolder.CurrentStage;
            using (var popup = await _slotUiControlFactory.CreateAndInitializeAsync<BonusRecoveryPopup>(stage.StageCancellationToken))
            {
                await stage.Screen.ShowModalPopupV3Async(popup, stage.StageCancellationToken);
            }
        }
    }
}
