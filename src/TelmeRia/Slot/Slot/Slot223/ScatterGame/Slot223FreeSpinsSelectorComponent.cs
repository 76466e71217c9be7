/*
 * Handles the free-spins choice offered on a scatter. It picks the popup scene by game stage and
 * configures it with two buttons. When a button is chosen, it writes the selected mode and spin
 * count into the response, announces the start and the count through the event aggregator, and
 * resumes the state machine. The popup shows the new free-spins count and sets the reel-numbers
 * tier. After the base selection animation, it posts the win state on the selected button and
 * waits.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Models;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using TelmeRia.Shared.Slot.ScatterGameSelector.V3;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot223;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Slots.Common;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.StagesBase;
using System.Threading.Tasks;
using TelmeRia.Slot.ScatterGameSelector;
using Monosyne;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot223.ScatterGame
{
    internal class Slot223FreeSpinsSelectorComponent : ScatterGameSelectorComponent
    {
        private readonly IEventAggregator _eventAggregator;
        
        public Slot223FreeSpinsSelectorComponent(IEventAggregator eventAggregator, IStageHolder stageHolder) : base(stageHolder)
        {
            _eventAggregator = eventAggregator;
        }

        protected override ScatterGameSelectorPopup CreateScatterPopup()
        {
            // The regular stage uses the "scatter" variant; any other stage uses "super_scatter".
            var suffix = CurrentResponse.GameStage == ScatterStageData.Stage.Regular ? "scatter" : "super_scatter";
            var popup = MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<Slot223ScatterPopup>(suffix);
            popup.PostInitialize(CurrentResponse);
            return popup;
        }
        
        protected override ScatterPopupConfigurationDto GetPopupConfiguration()
        {
            return new ScatterPopupConfigurationDto{ButtonCount = 2};
        }

        protected override void StartFreeSpins(GameSelected gameSelected, SpinResponse response)
        {
            // The cast truncates TotalWin (8.0 gives 8). The same count is used as the current,
            // total and FreeSpins count, so the session starts with all spins remaining.
            var result = (int)gameSelected.TotalWin;

            response.freeSpinModeId = gameSelected.SelectedInfo.Id;
            response.CurrentFreeSpins = result;
            response.TotalFreeSpins = result;
            response.FreeSpins.Count = result;
            response.FreeSpins.IsBegin = true;
            
            _eventAggregator.SendMessage(
                new Started(0, response.TotalFreeSpins, response.FreeSpins.Count,
                    response.freeSpinModeId));
            
            // This message is sent without being awaited, so the state machine resumes without
            // waiting for its handlers.
            _eventAggregator.SendMessageAsync(new UpdateCount(response.TotalFreeSpins, response.TotalFreeSpins,
                0));

            // Resuming happens only after the response holds the selected mode and counts, so the
            // following states read the chosen values.
            GameStateMachine.Resume();
        }
    }
    
    [DynamicSlotResource("slot/popups/{scatter}/scene.object")]
    internal class Slot223ScatterPopup : ScatterGameSelectorPopup
    {
        private const int DelayBeforePopupClose = 3000;
        
        public Slot223ScatterPopup(ContainerNode node) : base(node)
        {
        }
        
        public void PostInitialize(SpinResponse current)
        {
            var textNode = FindById<AbstractTextRendererNode>("freespin_text");
            textNode.TextRenderer.Text = current.NewFreeSpinsCount.ToString();

            var numbersNode = FindById<AbstractNode>("reels_numbers");
            if (numbersNode == null) return; // Для super сцены не будет этого узла
            // The super stage posts "tier0" and every other stage posts "tier1".
            numbersNode.PostStateMachineEvent(current.GameStage == ScatterStageData.Stage.Super ? "tier0" : "tier1");
        }
        
        protected override async Task AnimateSelectedButtonAsync()
        {
            await base.AnimateSelectedButtonAsync();

            Buttons[SelectedButtonId].PostStateMachineEvent("win");
            // The wait keeps the popup on the selected button's win state before the awaited task
            // completes.
            await GameTimer.Wait(DelayBeforePopupClose);
        }
    }
}
