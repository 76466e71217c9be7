/*
 * Shows the end-of-progress-bonus popup when the event arrives, and keeps the event's awaiter held
 * until the popup is done. Handle adds a reference to the awaiter before opening the popup, so
 * anything waiting on that awaiter also waits for the popup. Whether the popup closes or its
 * opening throws a cancellation, the reference is released and the footer goes back to the
 * idle-spin state. The popup opens as a minigame blocking action, with a DTO that carries the
 * progressive prize.
 */
using System;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;
using Monosyne;
using Slots.Common;
using Slots.Common.BlockingAction;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot282.Puzzle
{
    public class Slot282EndProgressBonusListenerComponent : SlotComponent, IListener<SlotEvents.EndProgressBonus>
    {
        private readonly IMachineOpenPopupManager _machineOpenPopupManager;
        private readonly ISpinStopFooter _footer;
        private readonly IStageHolder _stageHolder;
        private readonly IEventAggregator _eventAggregator;

        public Slot282EndProgressBonusListenerComponent(IMachineOpenPopupManager machineOpenPopupManager, 
            ISpinStopFooter footer,
            IStageHolder stageHolder,
            IEventAggregator eventAggregator)
        {
            _machineOpenPopupManager = machineOpenPopupManager;
            _footer = footer;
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

        public async void Handle(SlotEvents.EndProgressBonus message)
        {
                try
                {
                    message.Awaiter.AddRef();
                    // The token belongs to the stage that is current when the event is handled, so
                    // cancelling that stage can end the popup and route through the catch.
                    var cancellationToken = _stageHolder.CurrentStage.StageCancellationToken;
                    await _machineOpenPopupManager.OpenPopupAsync<Slot282EndProgressBonusPopupController, Slot282EndProgressBonusDto, Unit>(
                        new Slot282EndProgressBonusDto(message.ProgressivePrize),
                        cancellationToken,
                        BlockingActionCommandType.Minigame,
                        true);
                    // Released after the popup closes or its showing is cancelled; if opening
                    // throws a cancellation, the catch below performs the release and the footer reset.
                    message.Awaiter.Release();
                    _footer.ToIdleSpin();
                }
                catch (OperationCanceledException)
                {
                    // Mirrors the release and footer reset on the success path, so a cancelled
                    // popup does not leave the awaiter referenced.
                    message.Awaiter.Release();
                    _footer.ToIdleSpin();
                }
        }
    }
    /// <summary>
    /// Carries the progressive prize into the popup; it is built from the event's ProgressivePrize.
    /// </summary>
    public class Slot282EndProgressBonusDto
    {
        public double WinAmount { get; set; }

        public Slot282EndProgressBonusDto(double winAmount)
        {
            WinAmount = winAmount;
        }
    }
}
