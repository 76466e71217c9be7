using System;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Slot.Components;
using ZALVETIA.Common.UserInterface.Popups;

namespace TelmeRia.Slot.Slot.Slot57
{
    /// <summary>
    /// Tells the player that a free fall machine reopens in the middle of a fall (a respin): when the
    /// start response goes on to its fall (FreeFallGameStateMachine.InitToFall) before any spin was
    /// requested, the machines' recovery popup (BonusRecoveryPopup) shows first and the fall is
    /// requested once it is closed, as StateMachineStartBonusWithRestorePopupComponent does for a
    /// restored bonus. A collapse restarted later (after free spins) goes on at once.
    /// </summary>
    internal class RespinRecoveryPopupComponent : SlotComponent
    {
        private readonly SlotUiControlFactory _slotUiControlFactory;
        private readonly IStageHolder _stageHolder;
        private bool _anySpinRequested;

        public RespinRecoveryPopupComponent(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder)
        {
            _slotUiControlFactory = slotUiControlFactory;
            _stageHolder = stageHolder;
        }

        public override void Initialize()
        {
            base.Initialize();
            ((FreeFallGameStateMachine)GameStateMachine).InitToFall.AddSequenceLazyAnimation(CreateRecoveryAction);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.MakeRequest.Entered += OnMakeRequestEntered;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.Entered -= OnMakeRequestEntered;
            }

            base.Unsubscribe();
        }

        private void OnMakeRequestEntered()
        {
            _anySpinRequested = true;
        }

        private AbstractIntervalAction CreateRecoveryAction()
        {
            if (_anySpinRequested)
            {
                return new EmptyIntervalAction(0);
            }

            var popupClosed = new WaitAction();
            ShowRecoveryPopup(popupClosed);
            return popupClosed;
        }

        /// <summary>
        /// A cancelled stage leaves the fall waiting: the machine is being left.
        /// </summary>
        private async void ShowRecoveryPopup(WaitAction popupClosed)
        {
            var stage = _stageHolder.CurrentStage;
            try
            {
                using (var popup = await _slotUiControlFactory.CreateAndInitializeAsync<BonusRecoveryPopup>(stage.StageCancellationToken))
                {
                    await stage.Screen.ShowModalPopupV3Async(popup, stage.StageCancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                return;
            }

            popupClosed.Skip = true;
        }
    }
}
