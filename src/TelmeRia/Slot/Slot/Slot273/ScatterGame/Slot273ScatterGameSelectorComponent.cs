/*
 * Adapts the shared scatter game selector for this slot. It supplies the button count and the
 * popup type from the slot's scatter config, and it rewrites the chosen scatter's id before the
 * base class parses the selection.
 */
namespace TelmeRia.Slot.Slot.Slot273.ScatterGame
{
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Shared.Slot.ScatterGameSelector.V3;
    using TelmeRia.Shared.Slot.SlotCommon.Slot273.Scatter;
    using TelmeRia.Shared;
    using TelmeRia.Slot.ScatterGameSelector;
    using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
    using Slots.Common.StagesBase;

    class Slot273ScatterGameSelectorComponent : ScatterGameSelectorComponent
    {
        readonly Slot273ScatterGameConfig _config;
        readonly SlotUiControlFactory _factory;
        readonly IStageHolder _stageHolder;

        public Slot273ScatterGameSelectorComponent(SlotUiControlFactory factory, IStageHolder stageHolder, Slot273ScatterGameConfig config) : base(stageHolder)
        {
            _factory = factory;
            _stageHolder = stageHolder;
            _config = config;
        }

        protected override void TryShowPopup(SpinResponse response)
        {
            base.TryShowPopup(response);
            var current = CurrentResponse;
            // Clearing the scatter flags after the base has used them means later readers of the
            // same response no longer see a pending scatter.
            current.ScatterType = null;
            current.IsScatter = false;
        }

        protected override ScatterPopupConfigurationDto GetPopupConfiguration()
        {
            return new ScatterPopupConfigurationDto { ButtonCount = _config.ButtonCount };
        }

        protected override ScatterGameSelectorPopup CreateScatterPopup()
        {
            var popup = _factory.CreateAndInitialize<Slot273ScatterGameSelectorPopup>();
            // The popup needs the stage token and config before it animates, and it checks that
            // token at the start of its final animation.
            popup.Init(_stageHolder.CurrentStage.StageCancellationToken, _config);

            return popup;
        }

        protected override GameSelected ParseResponse(ScatterResponse response, int selectedId)
        {
            // The selected scatter's id is replaced by the game zone at the configured index. The
            // base result and the popup's UpdateMode message then carry that zone instead of the
            // original id.
            response.ScatterInfos[selectedId].Id = response.ScatterInfos[selectedId].ActiveGameZones[_config.ActiveGameZone];
            return base.ParseResponse(response, selectedId);
        }
    }
}
