using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Slots.Common;
using Slots.Common.StagesBase;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Events;
using ZALVETIA.Common.UI.UserInterface.Popups.StartSlot.V3;

namespace TelmeRia.Slot.Components.PopupsComponents
{
    /// <summary>
    /// Shows the popups sent as ShowPopupV3Event on the current stage and completes the event's
    /// CompletionSource when the popup closes; so too the start-slot popup of a StartSlotPopup message, whose
    /// awaiter it releases when the popup closes.
    /// </summary>
    public class ShowPopupV3Component : SlotComponent, IListener<SlotEvents.ShowPopupV3Event>,
        IListener<SlotEvents.StartSlotPopup>
    {
        private readonly IStageHolder _stageHolder;
        private readonly IEventAggregator _eventAggregator;
        private readonly SlotUiControlFactory _slotUiControlFactory;

        public ShowPopupV3Component(IStageHolder stageHolder, IEventAggregator eventAggregator,
            SlotUiControlFactory slotUiControlFactory)
        {
            _stageHolder = stageHolder;
            _eventAggregator = eventAggregator;
            _slotUiControlFactory = slotUiControlFactory;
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

        /// <summary>
        /// The popup is shown with its own result type, the one of its IContentViewWithResult.
        /// </summary>
        public void Handle(SlotEvents.ShowPopupV3Event message)
        {
            var resultType = message.Popup.GetType().GetInterfaces()
                .First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IContentViewWithResult<>))
                .GetGenericArguments()[0];
            GetType().GetMethod(nameof(ShowAsync), BindingFlags.NonPublic | BindingFlags.Instance)
                .MakeGenericMethod(resultType)
                .Invoke(this, new object[] {message.Popup, message.CompletionSource});
        }

        private async Task ShowAsync<T>(IContentViewWithResult<T> popup, TaskCompletionSource<bool> completionSource)
        {
            var stage = _stageHolder.CurrentStage;
            await stage.Screen.ShowPopupV3Async(popup, stage.StageCancellationToken);
            completionSource.TrySetResult(true);
        }

        /// <summary>
        /// A cancelled stage leaves the awaiter held: the machine is being left.
        /// </summary>
        public async void Handle(SlotEvents.StartSlotPopup message)
        {
            var stage = _stageHolder.CurrentStage;
            try
            {
                using (var popup = await _slotUiControlFactory.CreateAndInitializeAsync<StartSlotPopup>(stage.StageCancellationToken))
                {
                    popup.Init(message.AnimName, message.IsPossibleClose);
                    await stage.Screen.ShowModalPopupV3Async(popup, stage.StageCancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                return;
            }

            message.Awaiter.Release();
        }
    }
}
