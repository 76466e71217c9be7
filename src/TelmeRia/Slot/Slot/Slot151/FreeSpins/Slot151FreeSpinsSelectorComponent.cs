/*
 * A scatter game selector that tracks whether the feature blast state is active. It passes that
 * flag, the slot config and the machine's cancellation token to a seven-button
 * Slot151ScatterPopup. StateChanged messages arrive through the event aggregator between Subscribe
 * and Unsubscribe.
 */
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using TelmeRia.Shared.Slot.ScatterGameSelector.V3;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.ScatterGameSelector;
using TelmeRia.Slot.Events.FeatureBlastEvents;
using TelmeRia.Slot.Slot.Slot151.Config;
using Slots.Common;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot151.FreeSpins
{
    internal class Slot151FreeSpinsSelectorComponent : ScatterGameSelectorComponent, IListener<StateChanged>
    {
        private readonly Slot151Config _slotConfig;
        private bool _isFeatureBlastActive;

        public Slot151FreeSpinsSelectorComponent(Slot151Config slotConfig, IStageHolder stageHolder)
            : base(stageHolder)
        {
            _slotConfig = slotConfig;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        public void Handle(StateChanged message)
        {
            // The bool is copied into the popup when the popup is created, so a later StateChanged
            // does not reach a popup that is already open.
            _isFeatureBlastActive = message.Active;
        }

        protected override ScatterPopupConfigurationDto GetPopupConfiguration()
        {
            return new ScatterPopupConfigurationDto {ButtonCount = 7};
        }

        protected override ScatterGameSelectorPopup CreateScatterPopup()
        {
            var popup = MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<Slot151ScatterPopup>();
            // Configure runs after CreateAndInitialize, so the popup's values are in place by the
            // time OnOpened fires but not during its initialization.
            popup.Configure(_slotConfig, _isFeatureBlastActive, MachineEnvironment.CancellationTokenSource.Token);
            return popup;
        }
    }
}
