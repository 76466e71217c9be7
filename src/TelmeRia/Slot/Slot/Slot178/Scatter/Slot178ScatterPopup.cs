/*
 * Scatter result popup. Once a pick is resolved, it shows every button's respin count, highlights
 * the chosen button, dims the rest and plays the instruction's win state before the base final
 * animation.
 */
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using TelmeRia.Slot.ScatterGameSelector;
using Monosyne.Ext;
using Slots.Common.Utils;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace TelmeRia.Slot.Slot.Slot178.Scatter
{
    internal class Slot178ScatterPopup : ScatterGameSelectorPopup
    {
        protected const int ShowUnselectedItemDuration = 3000;
        /// <summary>
        /// Found in OnConfigure, so ShowWinTitle needs the popup to be configured first.
        /// </summary>
        ControlNode _instruction;
        
        public Slot178ScatterPopup(ContainerNode node)
            : base(node)
        {
        }


        protected override void OnConfigure(ScatterPopupConfigurationDto dto)
        {
            _instruction = FindById<ControlNode>("instruction");
        }
        
        public override async void ShowFinalAnimation(GameSelected gameSelected)
        {
            // Button index i shows ScatterInfos[i], so the list needs at least as many entries as
            // there are buttons.
            SetTextButtonValues(gameSelected);
            AnimateButtons(SelectedButtonId);
            ShowWinTitle();
            // The wait keeps all revealed counts on screen before the base animation continues.
            // The caller is not held because the method is async void.
            await Monosyne.GameTimer.Wait(ShowUnselectedItemDuration);
            
            base.ShowFinalAnimation(gameSelected);
        }

        /// <summary>
        /// Completes at once, since AnimateButtons does the button highlighting instead.
        /// </summary>
        protected override Task AnimateSelectedButtonAsync() => Task.CompletedTask;
        
        void ShowWinTitle()
        {
            _instruction.PostStateMachineEvent("win");
        }

        private void SetTextButtonValues(GameSelected gameSelected)
        {
            Buttons.ForEach((btn, index) =>
            {
                var text = btn.BfSearch<AbstractTextRendererNode>("win_text");
                text.TextRenderer.Number = gameSelected.ScatterInfos[index].ReSpinCount;
            });
        }
        
        void AnimateButtons(int selectedIndex)
        {
            Buttons.ForEach((button, index) =>
            {
                var isSelected = selectedIndex == index;
                var stateName = isSelected ? "win" : "dimmed";
                button.PostStateMachineEvent(stateName);
            });
        }
        
    }
}
