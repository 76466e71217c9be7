/*
 * Supplies this slot's scatter game selector popup and its popup configuration to the shared
 * selector component.
 */
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using TelmeRia.Shared.Slot.ScatterGameSelector.V3;
using TelmeRia.Slot.ScatterGameSelector;
using System;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot80
{
    class Slot80ScatterGameSelectorComponent : CompatibleScatterGameSelectorComponent
    {
        public Slot80ScatterGameSelectorComponent(IStageHolder stageHolder) : base(stageHolder)
        {
        }

        protected override ScatterGameSelectorPopup CreateScatterPopup()
        {
            // Creates the popup through the UI factory with no constructor arguments.
            return MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<Slot80ScatterPopup>(Array.Empty<object>());
        }

        protected override ScatterPopupConfigurationDto GetPopupConfiguration()
        {
            var dto = new ScatterPopupConfigurationDto();
            // The pattern is formatted with an item index, so item 2 is found as "item_2".
            dto.ButtonNamePattern = "item_{0}";
            return dto;
        }
    }
}
