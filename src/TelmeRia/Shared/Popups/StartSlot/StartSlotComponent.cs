/*
 * Shows the start-slot popup after a machine stage run when the current spin response allows it.
 * The component listens for MachineStageRunEvent, skips a missing response or one the validator
 * rejects, and otherwise asks IStartSlotController to show the popup with the component's token.
 * ShowStartSlotController forwards that request to the popup manager as a GeneralHeight blocking
 * action.
 */
using System;
using Monosyne;
using Slots.Common;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using Slots.Common.Events;
using System.Threading;

namespace TelmeRia.Shared.Popups.StartSlot
{
    public class ShowStartSlotController : IStartSlotController
    {
        private readonly IMachineOpenPopupManager _popupManager;

        public ShowStartSlotController(IMachineOpenPopupManager popupManager)
        {
            _popupManager = popupManager;
        }

        public Task ShowPopupAsync(CancellationToken token)
        {
            // Unit.Nothing is passed as parameters; the returned task finishes when the queued
            // popup controller does.
            return _popupManager.OpenPopupAsync<ShowStartSlotPopupController, Unit, Unit>(Unit.Nothing, token,
                Slots.Common.BlockingAction.BlockingActionCommandType.GeneralHeight);
        }
    }

    public class ShowStartSlotPopupComponent : SlotComponent, IListener<MachineStageRunEvent>
    {
        private readonly IStartSlotController _startSlotController;
        private readonly IStartSlotPopupValidator _validator;
        private readonly IEventAggregator _eventAggregator;
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        public ShowStartSlotPopupComponent(IStartSlotController startSlotController,
            IStartSlotPopupValidator validator, IEventAggregator eventAggregator)
        {
            _startSlotController = startSlotController;
            _validator = validator;
            _eventAggregator = eventAggregator;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _eventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            _eventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        protected Task ShowPopupAsync()
        {
            return _startSlotController.ShowPopupAsync(_cancellationTokenSource.Token);
        }

        public override void Dispose()
        {
            // Disposing the source does not cancel it, so popups already queued with its token
            // still run.
            _cancellationTokenSource.Dispose();
            base.Dispose();
        }

        public async void Handle(MachineStageRunEvent message)
        {
            // A null response is rejected here, so the validator is only given a non-null one.
            if (CurrentResponse == null || !_validator.IsEnable(CurrentResponse))
                return;

            await ShowPopupAsync();
        }
    }
}
