using System;
using Slots.Common;
using Slots.Common.StagesBase;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;

namespace TelmeRia.Shared.OutOfcoins
{
    /// <summary>
    /// Shows the out-of-coins popup on the slot's stage when the slot asks for it (a spin or a bet
    /// the coins do not cover) and releases the asker's awaiter once the popup is closed.
    /// </summary>
    public class OutOfCoinsComponent : SlotComponent, IListener<SlotEvents.OutOfCoinsPopup>
    {
        private readonly SlotUiControlFactory _slotUiControlFactory;
        private readonly IStageHolder _stageHolder;
        private readonly IEventAggregator _eventAggregator;

        public OutOfCoinsComponent(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, IEventAggregator eventAggregator)
        {
            _slotUiControlFactory = slotUiControlFactory;
            _stageHolder = stageHolder;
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

        public async void Handle(SlotEvents.OutOfCoinsPopup message)
        {
            var stage = _stageHolder.CurrentStage;
            try
            {
                using (var popup = await _slotUiControlFactory.CreateAndInitializeAsync<OutOfCoinsPopup>(stage.StageCancellationToken))
                    await stage.Screen.ShowPopupV3Async(popup, stage.StageCancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                message.Awaiter.Release();
            }
        }
    }
}
