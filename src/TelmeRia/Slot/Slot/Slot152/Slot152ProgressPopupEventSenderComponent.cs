using Slots.Common;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components.PopupsComponents;
using ZALVETIA.Common.UI.UserInterface.Popups.ProgressBonus;

namespace TelmeRia.Slot.Slot.Slot152
{
    /// <summary>
    /// The free-spin popups of the puzzle machines (152, 160, 161, 166), and the progress bar's win
    /// popup when the progress bonus ends: the bonus waits (its awaiter) until that popup is closed.
    /// The bonus gives only its prize, so the popup shows it as the win, times 1.
    /// </summary>
    public class Slot152ProgressPopupEventSenderComponent : PopupEventSenderComponent, IListener<SlotEvents.EndProgressBonus>
    {
        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment?.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        public async void Handle(SlotEvents.EndProgressBonus message)
        {
            message.Awaiter.AddRef();
            var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<EndProgressBonusPopupV3>();
            popup.Init(1, message.ProgressivePrize, message.ProgressivePrize);
            await new SlotPopupController(MachineEnvironment.EventAggregator).ShowAsyncV3(popup);
            popup.Dispose();
            message.Awaiter.Release();
        }
    }
}
