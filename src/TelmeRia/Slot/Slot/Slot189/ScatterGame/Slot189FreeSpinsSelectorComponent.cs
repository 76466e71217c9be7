/*
 * A scatter selector for this slot that shows a two-button popup and, once a game is chosen,
 * writes the chosen free spins mode and count into the spin response. It then announces the start
 * and the count, and resumes the game state machine.
 */
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using TelmeRia.Shared.Slot.ScatterGameSelector.V3;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.ScatterGameSelector;
using Slots.Common.StagesBase;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot189.ScatterGame
{
    internal class Slot189FreeSpinsSelectorComponent : ScatterGameSelectorComponent
    {
        public Slot189FreeSpinsSelectorComponent(IStageHolder stageHolder) : base(stageHolder)
        {
        }

        protected override ScatterGameSelectorPopup CreateScatterPopup()
        {
            return MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<Slot189ScatterPopup>();
        }

        protected override ScatterPopupConfigurationDto GetPopupConfiguration()
        {
            return new ScatterPopupConfigurationDto { ButtonCount = 2 };
        }

        protected override void StartFreeSpins(GameSelected gameSelected, SpinResponse response)
        {
            // The selected total win is truncated to an int and used as the spin count, so 10.0
            // becomes 10.
            var freeSpinCount = (int) gameSelected.TotalWin;
            response.freeSpinModeId = gameSelected.SelectedInfo.Id;
            response.CurrentFreeSpins = freeSpinCount;
            response.TotalFreeSpins = freeSpinCount;
            response.FreeSpins.Count = freeSpinCount;
            response.FreeSpins.IsBegin = true;

            var totalCount = response.TotalFreeSpins;
            // Both messages use the total just written; the start message passes 0 first, and the
            // count update reports total, total, 0.
            MachineEnvironment.EventAggregator.SendMessage(new Started(0, totalCount, response.FreeSpins.Count, response.freeSpinModeId));
            MachineEnvironment.EventAggregator.SendMessageAsync(new UpdateCount(totalCount, totalCount, 0));
            // Resume comes after the response is filled and the messages are sent.
            GameStateMachine.Resume();
        }
    }
}
