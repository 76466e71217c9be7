/*
 * Popup for the scatter pick. Its final sequence writes each option's respin count, marks the
 * chosen button as won, waits, dims the rest, waits again and then hands over to the base popup.
 * Init must run before ShowFinalAnimation, because the delays and the token are read from it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using TelmeRia.Shared.Slot.ScatterGameSelector.V3;
using TelmeRia.Slot.ScatterGameSelector;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using GameSelected = TelmeRia.Slot.ScatterGameSelector.GameSelected;

namespace TelmeRia.Slot.Slot.Slot262.Scatter
{
    internal class Slot262ScatterPopup: ScatterGameSelectorPopup
    {
        private int _popupCloseDelay;
        private int _showUnselectedItemDelay;
        private  CancellationToken _cancellationToken;

        public Slot262ScatterPopup(ContainerNode node) : base(node)
        {
        }

        public void Init(int popupCloseDelay, int showUnselectedItemDelay, CancellationToken cancellationToken)
        {
            _popupCloseDelay = popupCloseDelay;
            _showUnselectedItemDelay = showUnselectedItemDelay;
            _cancellationToken = cancellationToken;
        }
            
        /// <summary>
        /// Completes at once, so nothing plays for the selected button at this step.
        /// </summary>
        protected override Task AnimateSelectedButtonAsync()
        {
            return Task.CompletedTask;
        }

        public override async void ShowFinalAnimation(GameSelected gameSelected)
        {
            // If the stage is already cancelled, the method returns without reaching the base
            // call.
            if (_cancellationToken.IsCancellationRequested)
            {
                return;
            }

            try
            {
                for (var i = 0; i < Buttons.Length; i++)
                {
                    // Button i shows ScatterInfos[i]. These line up with the tapped button after
                    // the swap in the selector's ParseResponse.
                    Buttons[i].FindById<AbstractTextRendererNode>("win_text").TextRenderer.Text = gameSelected.ScatterInfos[i].ReSpinCount.ToString();
                }
                
                await Buttons[SelectedButtonId].PostStateMachineEventAsync("win", _cancellationToken);
                await GameTimer.Wait(_showUnselectedItemDelay, token: _cancellationToken);
                // All unselected buttons dim together, and the wait lasts until every one of them
                // has finished.
                await Task.WhenAll(Buttons.Where((v, i) => i != SelectedButtonId).Select(x => x.PostStateMachineEventAsync("dimmed", _cancellationToken)));
                await GameTimer.Wait(_popupCloseDelay, token: _cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            
            // A cancellation partway through skips the remaining steps but still reaches this
            // call.
            base.ShowFinalAnimation(gameSelected);
        }
        
    }
}
