using System;
using Slots.Common;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.FooterEvents;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Paytable
{
    /// <summary>
    /// Shows the machine's own paytable (its IPaytableController) when the footer's paytable button
    /// is pressed; leaving the stage cancels a paytable still showing.
    /// </summary>
    internal class PaytableListenerComponent : ListenerSlotComponent, IListener<PaytablePressed>
    {
        private readonly IPaytableController _paytableController;
        private readonly IStageHolder _stageHolder;

        public PaytableListenerComponent(IPaytableController paytableController, IStageHolder stageHolder)
        {
            _paytableController = paytableController;
            _stageHolder = stageHolder;
        }

        public async void Handle(PaytablePressed message)
        {
            try
            {
                await _paytableController.ShowPopupAsync(_stageHolder.CurrentStage.StageCancellationToken);
            }
            catch (OperationCanceledException) { }
        }
    }
}
