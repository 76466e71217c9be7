/*
 * Scatter pick step for this slot. It builds its popup with the configured delays and the current
 * stage's cancellation token. It reorders the scatter results so the server's choice sits under
 * the tapped button. It then turns the picked result into a respin round before resuming the game
 * state machine.
 */
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using TelmeRia.Shared.Slot.ScatterGameSelector.V3;
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using Slots.Common.StagesBase;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using GameSelected = TelmeRia.Slot.ScatterGameSelector.GameSelected;

namespace TelmeRia.Slot.Slot.Slot262.Scatter
{
    internal class Slot262ScatterGameSelectorComponent: ScatterGameSelectorComponent
    {
        private readonly ISlot262ScatterConfig _config;
        private readonly IStageHolder _stageHolder;
        private readonly SlotUiControlFactory _uiControlFactory;

        public Slot262ScatterGameSelectorComponent(
            ISlot262ScatterConfig config,
            IStageHolder stageHolder,
            SlotUiControlFactory uiControlFactory) : base(stageHolder)
        {
            _config = config;
            _stageHolder = stageHolder;
            _uiControlFactory = uiControlFactory;
        }

        protected override ScatterGameSelectorPopup CreateScatterPopup()
        {
            var popup = _uiControlFactory.CreateAndInitialize<Slot262ScatterPopup>();
            popup.Init(_config.ScatterPopupCloseDelay, _config.ScatterPopupShowUnselectedItemDelay, _stageHolder.CurrentStage.StageCancellationToken);
            return popup;
        }

        protected override GameSelected ParseResponse(ScatterResponse response, int selectedId)
        {
            // Swaps the entry at the tapped index with the one at response.Choose. Tapping 2 with
            // Choose 0 exchanges entries 0 and 2, and equal indexes leave the list as it was. The
            // response is changed in place before the base parses it.
            var oldSelected = response.ScatterInfos[selectedId];
            response.ScatterInfos[selectedId] = response.ScatterInfos[response.Choose];
            response.ScatterInfos[response.Choose] = oldSelected;

            return base.ParseResponse(response, selectedId);
        }

        protected override void StartReSpins(GameSelected gameSelected, SpinResponse response)
        {
            // The selected result's TotalWin becomes the respin count, cut to an int. Then the
            // state machine is resumed so the respins begin.
            response.ReSpinCount = (int) gameSelected.TotalWin;
            response.WinType = ExtraWinType.None;
            response.IsScatter = true;

            GameStateMachine.Resume();

        }
    }
}
