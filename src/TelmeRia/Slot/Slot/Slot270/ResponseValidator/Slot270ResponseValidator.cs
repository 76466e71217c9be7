/*
 * Checks each spin response when a request is made. When the free-spins-end condition holds but
 * the new response has a negative free-spin mode id, it shows a restart-application popup on the
 * current stage and then sends a slot-canceled event.
 */
namespace TelmeRia.Slot.Slot.Slot270.ResponseValidator
{
    using System;
    using System.Threading.Tasks;
    using ZALVETIA.Common.UserInterface.Factory;
    using ZALVETIA.Common.UserInterface.Popups;
    using Core.Conditions;
    using Core.ReelNetAPI;
    using Shared.Slot.Events;
    using Slots.Common;
    using Slots.Common.StagesBase;

    public class Slot270ResponseValidator : IResponseValidator
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IConditionProvider _conditionProvider;
        private readonly IScreenFactory _screenFactory;
        private readonly IStageHolder _stageHolder;
        /// <summary>
        /// The condition is looked up by name from the provider on every read, so it reflects the
        /// condition's state at the moment Validate runs.
        /// </summary>
        private bool IsFreeSpinsEnd => _conditionProvider.GetCondition<ICondition>("IsFreeSpinsEnd").IsSatisfied();

        public Slot270ResponseValidator(IEventAggregator eventAggregator, IConditionProvider conditionProvider, IScreenFactory screenFactory, IStageHolder stageHolder)
        {
            _eventAggregator = eventAggregator;
            _conditionProvider = conditionProvider;
            _screenFactory = screenFactory;
            _stageHolder = stageHolder;
        }

        public async void Validate(SpinResponse current, SpinResponse previous)
        {
            if (IsFreeSpinsEnd && current.freeSpinModeId < 0)
            {
                await ShowErrorPopupAsync();
                _eventAggregator.SendMessage<SlotEvents.SlotCanceled>();
            }
        }

        private async Task ShowErrorPopupAsync()
        {
            try
            {
                var screen = _stageHolder.CurrentStage.Screen;
                // With no screen, no popup is shown, but Validate still sends the cancel event
                // afterwards.
                if (screen == null)
                {
                    return;
                }

                var cancellationToken = _stageHolder.CurrentStage.StageCancellationToken;
                var popup = await _screenFactory.RestartApplicationPopup();
                // If the stage token is canceled, the wait ends quietly, and the cancel event in
                // Validate still goes out.
                await screen.ShowModalPopupV3Async(popup, cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
