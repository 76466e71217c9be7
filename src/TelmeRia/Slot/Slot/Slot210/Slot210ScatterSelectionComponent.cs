/*
 * Fits the scatter game selector to a two-button popup and reports the chosen free-spins variant
 * as SelectedStickyWilds or SelectedFlyingWilds. On a live choice, button index 0 means sticky. On
 * free-spin recovery there is no choice to read, so the variant is inferred from the reels. The
 * popup is given the start-game paytable when created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using TelmeRia.Shared.Slot.ScatterGameSelector.V3;
using TelmeRia.Slot.ScatterGameSelector;
using TelmeRia.Slot.Slot.Slot210.Events;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot210
{
    internal class Slot210ScatterSelectionComponent : ScatterGameSelectorComponent
    {
        public Slot210ScatterSelectionComponent(IStageHolder stageHolder) : base(stageHolder)
        {
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.FreeSpinRecovery.ParamedEntered +=OnFreeSpinRecovery;
        }

        public override void Unsubscribe()
        {
            // Guarded because the state machine may be absent when unsubscribing, while the base
            // call still runs.
            if (GameStateMachine != null)
            {
                GameStateMachine.FreeSpinRecovery.ParamedEntered -= OnFreeSpinRecovery;
            }

            base.Unsubscribe();
        }

        protected override ScatterGameSelectorPopup CreateScatterPopup()
        {
            var popup = MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<Slot210ScatterPopup>();
            popup.SetPayTable(MachineEnvironment.ResponseWrapper.REStartGameResponse.Paytable);
            return popup;
        }

        protected override ScatterPopupConfigurationDto GetPopupConfiguration()
        {
            // Two buttons named by the pattern, giving item_0 and item_1.
            return new ScatterPopupConfigurationDto { ButtonCount = 2, ButtonNamePattern = "item_{0}" };
        }

        protected override void StartFreeSpins(GameSelected gameSelected, SpinResponse response)
        {
            RaiseFreeSpinsEvent(gameSelected.SelectedIndex == 0);
            // Starts free spins with the scatter state's current response rather than the response
            // passed in.
            base.StartFreeSpins(gameSelected, GameStateMachine.Scatter.CurrentResponse);
        }

        private void OnFreeSpinRecovery(SpinResponse current, SpinResponse previous)
        {
            var viewIcons = new List<int>();
            // Skips the first cell of reels 1 and 3. Sticky is reported only if every remaining
            // cell is 2: [9, 2, 2, 2] with [4, 2, 2, 2] gives sticky, and any other id gives
            // flying.
            viewIcons.AddRange(current.ViewReels[1].Skip(1));
            viewIcons.AddRange(current.ViewReels[3].Skip(1));
            var isStickyWilds = viewIcons.All((x) => (x == 2));
            RaiseFreeSpinsEvent(isStickyWilds);
        }

        private void RaiseFreeSpinsEvent(bool isSticky)
        {
            if (isSticky)
            {
                MachineEnvironment.EventAggregator.SendMessage<Slot210Events.SelectedStickyWilds>();
            }
            else
            {
                MachineEnvironment.EventAggregator.SendMessage<Slot210Events.SelectedFlyingWilds>();
            }
        }
    }
}
