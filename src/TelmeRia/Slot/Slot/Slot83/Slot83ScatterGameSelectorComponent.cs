/*
 * Scatter game selector that uses Slot83ScatterPopup and sets the popup up with two buttons whose
 * node names follow the pattern item_{0}.
 */
namespace TelmeRia.Slot.Slot.Slot83 {
  using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
  using TelmeRia.Shared.Slot.ScatterGameSelector.V3;
  using TelmeRia.Slot.ScatterGameSelector;
  using Slots.Common.StagesBase;

  class Slot83ScatterGameSelectorComponent : CompatibleScatterGameSelectorComponent {
    public Slot83ScatterGameSelectorComponent(IStageHolder stageHolder) : base(stageHolder) {
    }

    /// <summary>
    /// The popup is created through the machine's UI control factory, which also initializes it.
    /// </summary>
    protected override ScatterGameSelectorPopup CreateScatterPopup() {
      return MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<Slot83ScatterPopup>();
    }

    protected override ScatterPopupConfigurationDto GetPopupConfiguration() {
      return new ScatterPopupConfigurationDto {ButtonCount = 2, ButtonNamePattern = "item_{0}"};
    }
  }
}
